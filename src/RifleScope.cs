/*
 * Holds a scope camera and its visuals. SetRifleScopeFOV sets the camera's view angle, and
 * SetScopeCamera shows or hides the camera, crosshair and lens together.
 */
using UnityEngine;

public class RifleScope : MonoBehaviour {

    public Camera scopeCamera;
    public GameObject scopeLens;
    public GameObject crosshair;
    public Material scopeMaterial;
    public Material aimScopeMaterial;

    [HideInInspector]
    public bool isAiming = false;

    public void SetRifleScopeFOV(float fov)
    {
        scopeCamera.fieldOfView = fov;
    }

    public void SetScopeCamera(bool b)
    {
        scopeCamera.gameObject.SetActive(b);
        crosshair.SetActive(b);
        scopeLens.SetActive(b);
    }
}
