/*
 * Drives a sniper bolt that follows the gripping hand and stays on its local x axis, clamped
 * between its start position and start plus OffsetLimit. When the bolt is pulled fully back, the
 * loader is shown and a spent round is ejected, at most once per pull.
 */
using UnityEngine;


public class SinperCulasseScript : CulasseScript
{
    private bool isEject;
    public bool IsOpen;
    [SerializeField] private ChamberBulletSniper chamber;
    [SerializeField] private GameObject EjectFX;
    [SerializeField] private GameObject Eject;
    
    [SerializeField] private GameObject LoaderChanber;
    public override void StartCulasse()
    {
        base.StartCulasse();
        LoaderChanber.SetActive(false);
    }

    public override void UpdateCulasse()
    {
        base.UpdateCulasse();

        // Exact equality is reachable because the lower clamp in LateUpdateCulasse writes
        // StartCulPos.x itself, so pushing the bolt home re-arms ejection.
        if (transform.localPosition.x == StartCulPos.x)
            isEject = false;
        
        // A nonzero grip value counts as holding; on the first held frame, the hand's start
        // position is recorded.
        if (Controller != OVRInput.Controller.None && OVRInput.Get(OVRInput.Axis1D.PrimaryHandTrigger, Controller) != 0f)
        {
            if (!isGrab)
            {
                StartHandPos = CurrentHand.transform.position;
                isGrab = true;
            }

            CurrentOffset = Mathf.Abs(CurrentHand.transform.position.x - StartHandPos.x);

            // The bolt copies the hand's full world position here; LateUpdateCulasse then pins y
            // and z back to the start values.
            transform.position = CurrentHand.transform.position;
        }
        else
        {
            isGrab = false;
        }
    }

    public override void LateUpdateCulasse()
    {
        // Locking y and z before the base late update leaves only travel along local x.
        transform.localPosition = new Vector3(transform.localPosition.x, StartCulPos.y, StartCulPos.z);
        base.LateUpdateCulasse();

        // Pushing past the start position clamps the bolt there and hides the loader.
        if (transform.localPosition.x < StartCulPos.x)
        {
            LoaderChanber.SetActive(false);
            transform.localPosition = new Vector3(StartCulPos.x,transform.localPosition.y,transform.localPosition.z);
        }
        
        // The lower clamp has already run, so this difference is never negative. At or beyond the
        // limit, the bolt is held at start plus OffsetLimit.
        if (Mathf.Abs(transform.localPosition.x - StartCulPos.x) > OffsetLimit)
        {
            LoaderChanber.SetActive(true);
            transform.localPosition = new Vector3(StartCulPos.x + OffsetLimit,transform.localPosition.y,transform.localPosition.z);

            if (!isEject)
            {
                // Ejection needs a magazine in the chamber and the emptyBullet flag. It removes
                // the chamber's IdObject child, spawns an effect that is destroyed after one
                // second, plays the eject sound, and clears the flag.
                if (chamber.magazine != null)
                {
                    if (GetComponentInParent<Ammo_Manager>().emptyBullet)
                    {
                        DestroyImmediate(chamber.GetComponentInChildren<IdObject>().gameObject);
                        GameObject effect = Instantiate(EjectFX, Eject.transform.position, Eject.transform.rotation);
                        SoundManager.Instance.PlayStaticSong(gameObject,SoundManager.SoundName.EJECTSNIPER);
                        Destroy(effect,1);
                        isEject = true;
                        GetComponentInParent<Ammo_Manager>().emptyBullet = false;
                    }
                }
            }
        }
    }
}
