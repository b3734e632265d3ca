/*
 * Turns this object's mesh inside out, then drives the active camera's parent transform. That
 * transform is shaken for a set time, and a MeshRenderer under it is shown while any collider not
 * tagged Player or Hand is inside this trigger. Start must find an active camera, because Update,
 * the shake and both trigger handlers all use the transform and renderer it caches.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    private MeshRenderer mesh;
    private float timeShake = 0;
    private float amplitudeShake = 0;

    
    private Transform cameraPos;
    // Start is called before the first frame update
    void Start()
    {
        MeshFilter meshFilter = GetComponent(typeof(MeshFilter)) as MeshFilter;
        if(meshFilter != null)
        {
            // Negating every normal and swapping the first two indices of each triangle reverses
            // its winding, so faces that were culled from inside become visible from inside and
            // are lit from that side.
            Mesh _mesh = meshFilter.mesh;
            
            Vector3[] normals = _mesh.normals;
            for(int i = 0; i < normals.Length; i++)
            {
                normals[i] = -normals[i];
            }
            _mesh.normals = normals;
            
            for(int m = 0; m < _mesh.subMeshCount; m++)
            {
                int[] triangles = _mesh.GetTriangles(m);
                for(int i = 0; i < triangles.Length; i += 3)
                {
                    int temp = triangles[i + 0];
                    triangles[i + 0] = triangles[i + 1];
                    triangles[i + 1] = temp;
                }
                _mesh.SetTriangles(triangles, m);
            }
        }
        // When several cameras are active, the last one returned wins, and its parent, not the
        // camera itself, is what gets shaken.
        foreach(var cam in FindObjectsOfType<Camera>())
        {
            if(cam.isActiveAndEnabled)
            cameraPos = cam.transform.parent.transform;
        }

        // GetComponentInChildren also checks cameraPos itself, and the renderer it finds stays
        // hidden until a trigger enters.
        mesh = cameraPos.GetComponentInChildren<MeshRenderer>();

        mesh.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The offset is reset to zero every frame and replaced by a fresh random one while time
        // remains, so ShakeCamera(0.5f, 0.05f) gives half a second of jitter of up to 0.05 units
        // on each axis.
        timeShake -= Time.deltaTime;
        cameraPos.localPosition = new Vector3(0, 0, 0);
        if(timeShake > 0)
        {
            cameraPos.localPosition = new Vector3(Random.Range(-amplitudeShake, amplitudeShake), Random.Range(-amplitudeShake, amplitudeShake), Random.Range(-amplitudeShake, amplitudeShake));
        }
    }

    public void ShakeCamera(float _duration, float _amplitude)
    {
        timeShake = _duration;
        amplitudeShake = _amplitude;
    }

    void OnTriggerEnter(Collider other)
    {
        
        if(other.gameObject.tag != "Player" && other.gameObject.tag != "Hand")
        {
            mesh.enabled = true;
        }
        
    }

    void OnTriggerExit(Collider other)
    {
        
        if(other.gameObject.tag != "Player" && other.gameObject.tag != "Hand")
        {
            mesh.enabled = false;
        }
        
    }

}
