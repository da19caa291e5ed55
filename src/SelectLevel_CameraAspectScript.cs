/*
 * Forces the assigned camera to a fixed aspect ratio in every LateUpdate.
 */
using UnityEngine;

public class SelectLevel_CameraAspectScript : MonoBehaviour
{
    private const float aspect = 1.372549f;

    public Camera camera;

    void LateUpdate()
    {
        camera.aspect = aspect;
    }
}
