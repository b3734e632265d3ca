using UnityEngine;

public class ReverseNormal : MonoBehaviour {
// a mettre sur son gameobject qui correspond a un mur qui devient normal , doit aussi etre this de type mesh filter sur le component
	void Start () {
		MeshFilter filter = GetComponent(typeof(MeshFilter)) as MeshFilter;
		if(filter!=null) {
			// filter.mesh returns this renderer's own copy, so the shared mesh asset is left
			// unchanged.
			Mesh mesh = filter.mesh;
		
			// normaux dans le meme sens mais opposees
			Vector3[] normals = mesh.normals;
			for (int i=0;i<normals.Length;i++)
				normals[i] = -normals[i];
			mesh.normals = normals;
			
			// boucle sur tous les triangles
			for (int m=0;m<mesh.subMeshCount;m++) {
				int[] triangles = mesh.GetTriangles(m);
				// Swapping two indices per triangle reverses the winding, so (0,1,2) becomes
				// (1,0,2) and culling now shows the opposite face.
				for (int i=0;i<triangles.Length;i+=3) {
					int temp = triangles[i + 0];
					triangles[i + 0] = triangles[i + 1];
					triangles[i + 1] = temp;
				}
				mesh.SetTriangles(triangles, m);
			}
		}
	}
}
