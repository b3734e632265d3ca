/*
 * Adds firing to a grabbable gun, with the sibling Ammo_Manager holding the shared ammo state.
 * Fire switches StatePose to a firing variant once per shot, and Shoot raises the animator's Shoot
 * flag. FireWeaponEffect spends a round with its projectile, flash, vibration and sounds. EndFire
 * restores the pose, clears the flag and hands the remaining count to the animator.
 */
using UnityEngine;

public class FireWeaponGrabbable : BaseGrabbable
{
    [SerializeField] public Transform bulletInstantiate;
    [SerializeField] public Transform muzzleInstantiate;
    [SerializeField] public int damageBullet;
    [SerializeField] public GameObject bullet;
    [SerializeField] public GameObject muzzleFlash;
    [SerializeField] public GameObject Eject;
    [SerializeField] public Transform EjecBullet;
    [SerializeField] public Animator anim;


    Ammo_Manager Ammo;
    bool asShoot;



    public bool HaveSilence;
    bool PoseIsChange;

    public override void ObjectStart()
    {
        base.ObjectStart();
        Ammo = GetComponent<Ammo_Manager>();
    }


    public virtual void Fire()
    {
        // The firing pose is the current number with a 0 appended: StatePose 12 becomes "120",
        // then 120.
        string ProvisoireStatePose = StatePose.ToString();
        if (!PoseIsChange)
        {
            ProvisoireStatePose += "0";
            PoseIsChange = true;
            StatePose = int.Parse(ProvisoireStatePose);
        }
        
    }


    public void Shoot()
    {

        anim.SetBool("Shoot", true);
    }




    public void FireWeaponEffect()
    {
        // When TotalBullet is positive but emptyBullet is set, neither branch runs and the trigger
        // does nothing.
        if (Ammo.TotalBullet != 0 && !Ammo.emptyBullet)
        {
            GameObject bulletTmp = Instantiate(bullet, bulletInstantiate.position, bulletInstantiate.rotation);
            // The projectile moves at 200 units per second along the spawn point's up axis and is
            // destroyed after 5 seconds.
            bulletTmp.GetComponent<Rigidbody>().velocity = bulletInstantiate.up * 200;
            bulletTmp.GetComponent<Bullet>().damage = damageBullet;
            Destroy(bulletTmp, 5);

            Destroy(Instantiate(muzzleFlash, muzzleInstantiate.position, muzzleInstantiate.rotation), .1f);

            // Vibration goes to the right controller whichever hand holds the gun.
            InputManager.Instance.VibrationController(OVRInput.Controller.RTouch, 0.1f);



            if (IDobject != 24)
            {
                if (!HaveSilence)
                {
                    SoundManager.Instance.PlayStaticSong(this.gameObject, SoundManager.SoundName.SHOT_GUN);
                    SoundManager.Instance.PlayStaticSong(this.gameObject, SoundManager.SoundName.EJECTGUN);

                }

                else
                {
                    SoundManager.Instance.PlayStaticSong(this.gameObject, SoundManager.SoundName.SILENCEGUN);
                    SoundManager.Instance.PlayStaticSong(this.gameObject, SoundManager.SoundName.EJECTGUN);
                }
                Instantiate(Eject, EjecBullet.position, EjecBullet.rotation);
            }

            else if(IDobject == 24)
            {
                if (!HaveSilence)
                {
                    SoundManager.Instance.PlayStaticSong(this.gameObject, SoundManager.SoundName.SHOTSNIPER);

                }

                else
                {
                    SoundManager.Instance.PlayStaticSong(this.gameObject, SoundManager.SoundName.SILENCEGUN);
                }
                GetComponentInParent<Ammo_Manager>().emptyBullet = true;

            }
            

            asShoot = true;
            Ammo.TotalBullet -= 1;

        }

        else if (Ammo.TotalBullet < 1)
        {
            // This path does not change TotalBullet.
            SoundManager.Instance.PlayStaticSong(this.gameObject, SoundManager.SoundName.EMPTYGUN);
            asShoot = true;
        }


        
    }


    public void EndFire()
    {
        // StatePose and the holding hand's candidate pose return to StartPose. Clearing
        // PoseIsChange lets the next Fire append again.
        StatePose = StartPose;
        if (GetComponentInParent<FinalHandScript>())
        {
            GetComponentInParent<FinalHandScript>().CurrentCandidatePose = StartPose;
        }
        anim.SetBool("Shoot", false);
        // LoaderEmpty is set here only when the count is exactly zero.
        if (Ammo.TotalBullet == 0)
        {
            Ammo.LoaderEmpty = true;
   
        }
        anim.SetInteger("TotalAmmo", Ammo.TotalBullet);
        asShoot = false;
        PoseIsChange = false;
    }

}
