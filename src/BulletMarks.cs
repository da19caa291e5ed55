using System;
using UnityEngine;

/// <summary>
/// Bullet mark.
/// 
/// Place this script on your bullet mark prefab.
/// </summary>
[System.Reflection.ObfuscationAttribute(Exclude = true)]
public class BulletMarks : MonoBehaviour {

    public Texture2D[] generic;

    /// <summary>
    /// Generates the decal.
    /// 
    /// This function is the one that generates your actual decal. It will apply the texture in the decal and set up all the properties
    /// fo the projected object.
    /// </summary>
    /// <param name='go'>
    /// Object that will receive the decal
    /// </param>

    public void GenerateDecal(GameObject go){
        // With no textures the mark object is left without a decal.
        if (generic == null)
            return;
        if (generic.Length == 0)
            return;
        Texture2D currTexture;
        int idx = UnityEngine.Random.Range(0, generic.Length);
        currTexture = generic[idx];
        // A random roll about the hit normal keeps repeated marks from looking identical.
        transform.Rotate(new Vector3(0.0f, 0.0f, UnityEngine.Random.Range(-180.0f, 180.0f)));
       
        Decal.dCount++;
        Decal decal = gameObject.GetComponent<Decal>();
        decal.affectedObjects = new GameObject[1];
        decal.affectedObjects[0] = go;
        decal.decalMode = DecalMode.Backface;
        decal.pushDistance = 0.1f + BulletMarkManager.Add(gameObject);
        // -- Create a new instance of the material
        Material mat = new Material(decal.decalMaterial);
        mat.mainTexture = currTexture;
        // Each mark gets its own material copy, so setting its texture leaves the shared decal
        // material untouched.
        decal.decalMaterial = mat;
        decal.CalculateDecal();
        // Parenting to the hit object makes the mark move with it.
        decal.transform.parent = go.transform;
    }
}
