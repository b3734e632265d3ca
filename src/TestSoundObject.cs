/*
 * Starts a moving ambiance test sound on this object, then orbits it around baseobject's position
 * about world up.
 */
using UnityEngine;

public class TestSoundObject : MonoBehaviour
{
   private SoundManager man;

   [SerializeField] private GameObject baseobject;
   void Start()
   { 
      
      man = SoundManager.Instance;
      SoundManager.Instance.PlayAmbianceMouvingSong(gameObject, SoundManager.SoundName.SoundTest);
   }

   private void Update()
   {
   }

   private void LateUpdate()
   {
// 90 times deltaTime gives 90 degrees per second, so one full orbit takes four seconds.
gameObject.transform.RotateAround(baseobject.transform.position, Vector3.up, 90 * Time.deltaTime);
   }
}
