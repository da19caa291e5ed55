/*
 * Flickers a group of lights forever from a coroutine started in Awake. It swaps the material
 * between dark and lit textures in bursts, with 1 to 2 second pauses between bursts.
 */
using UnityEngine;
using System.Collections;

public class AnimateLight : MonoBehaviour {
	
	public Material lightMaterial;
	public Texture	lightTexture;
	public Texture	darkTexture;
	
	public Light[] lights;
	
	void Awake() {
		StartCoroutine(Fade());
	}
	
	void Update() {
		
	}
	
	
	
	IEnumerator Fade () {
		
		while(true) {
			// Truncating a float roll in [1,5] gives 1 to 4 flickers, and 5 only when the roll
			// lands exactly on the maximum.
			int count = (int)Random.Range(1f, 5f);
			for(int i=0;i<count;i++) {
				lightMaterial.mainTexture = darkTexture;
				foreach(Light light in lights) {
					light.intensity = 0.0f;
				}
				yield return new WaitForSeconds(Random.Range(0.02f, 0.1f));
				lightMaterial.mainTexture = lightTexture;
				foreach(Light light in lights) {
					light.intensity = 5.0f;
				}
				yield return new WaitForSeconds(Random.Range(0.03f, 0.05f));
			}
			
			yield return new WaitForSeconds(Random.Range(1.0f, 2.0f));
		}
		
	}
}
