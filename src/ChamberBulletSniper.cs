/*
 * Holds one sniper round in a weapon's chamber. A round tagged BulletSniper entering the trigger
 * is parented here and snapped to the loader's lock pose. It also draws ammo from the inventory
 * into the parent Ammo_Manager and plays the reload sound. Update then locks the seated round by
 * removing its grab script. On weapons whose IDobject is not 24, a controller button ejects the
 * held round.
 */
using UnityEngine;

public class ChamberBulletSniper : MonoBehaviour
{
    [SerializeField] private FireWeaponGrabbable gun;
    public bool IsInChamber;
    public bool IsLock;
    public bool IsFullInside;
    float RateInside;
    [SerializeField] int MaxAmmo;
    Ammo_Manager _Ammo;
    Vector3 StartPosition;
    Vector3 EulerRotation;
    [SerializeField] private GameObject EnPosLoader;
    Vector3 LockPosition;
    Vector3 VecKoef;
    public GameObject magazine;


    // Start is called before the first frame update
    void Start()
    {
        _Ammo = GetComponentInParent<Ammo_Manager>();
        EulerRotation = EnPosLoader.transform.localEulerAngles;
        StartPosition = new Vector3(0, -0.125f, -0.039f);
        LockPosition = EnPosLoader.transform.localPosition;
        // VecKoef is the unit direction from StartPosition to LockPosition: a LockPosition of (0,
        // -0.125, 0.061) gives (0, 0, 0.1), normalized to (0, 0, 1). Update reads only its z.
        VecKoef = LockPosition - StartPosition;
        VecKoef.Normalize();
    }

    // Update is called once per frame
    void Update()
    {
        

        // Runs between insertion and locking: OnTriggerEnter sets IsInChamber, and locking sets
        // IsFullInside.
        if (!IsFullInside && IsInChamber)
        {
            Vector3 respos = magazine.transform.localPosition;
            respos.z += RateInside * VecKoef.z;

            // Unity's Vector3 equality is approximate, so a round still at the LockPosition set by
            // OnTriggerEnter passes this test.
            if (respos == LockPosition)
            {

                IsLock = true;
                IsFullInside = true;
                respos = LockPosition;
                magazine.GetComponent<BulletSniperScript>().box1.enabled = false;


                // Once BulletSniperScript is gone, OnTriggerExit skips its collider and
                // chamber-link reset for this round.
                Destroy(magazine.GetComponent<BulletSniperScript>());

            }



        }


        if (GetComponentInParent<FireWeaponGrabbable>().IDobject != 24)
        {
            // Ejection uses button Four when the gun is in the left controller and Two in the
            // right. It unparents the round and gives it physics, while magazine keeps referring
            // to it.
            switch (gun.m_controller)
            {
                case OVRInput.Controller.LTouch:
                    if (OVRInput.Get(OVRInput.Button.Four, OVRInput.Controller.Active) && magazine)
                    {
                        magazine.gameObject.transform.parent = null;
                        magazine.gameObject.GetComponent<Rigidbody>().isKinematic = false;

                    }
                    ;
                    break;
                case OVRInput.Controller.RTouch:
                    if (OVRInput.Get(OVRInput.Button.Two, OVRInput.Controller.Active) && magazine)
                    {

                        magazine.gameObject.transform.parent = null;
                        magazine.gameObject.GetComponent<Rigidbody>().isKinematic = false;

                    }
                    ;
                    break;
            };
        }
    }

    
    private void OnTriggerEnter(Collider other)
    {
        // Accepts a round only when the chamber is empty and fewer than MaxAmmo rounds are loaded.
        if (other.tag == "BulletSniper" &&  !IsInChamber && _Ammo.TotalBullet < MaxAmmo)
        {
            // This throws if the round has no FinalHandScript above it.
            other.GetComponentInParent<FinalHandScript>().UnGrabbObjectOther();
            other.gameObject.transform.parent = transform;
            other.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            IsFullInside = false;
            IsInChamber = true;
            magazine = other.gameObject;
            // This link makes BulletSniperScript leave the round seated when it is dropped.
            other.GetComponent<BulletSniperScript>().MagazineChamber = this;
            other.gameObject.transform.localPosition = LockPosition;
            other.gameObject.transform.localEulerAngles = EulerRotation;
            // TotalBullet grows by whatever GetAmmo returns for one SniperBullet, not by a fixed
            // one.
            _Ammo.TotalBullet += FindObjectOfType<InventoryManager>().GetAmmo("SniperBullet", 1);
            // Clearing emptyBullet lets FireWeaponEffect fire again, since an IDobject 24 weapon
            // sets it after each shot.
            _Ammo.LoaderEmpty = false;
            _Ammo.emptyBullet = false;
            SoundManager.Instance.PlayStaticSong(gameObject, SoundManager.SoundName.SNIPERRELOAD);
        }
        

    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "BulletSniper")
        {
            // Leaving the trigger frees the chamber and restores the round's collider so it can be
            // grabbed again; a locked round has lost its grab script and stays as it is.
            IsInChamber = false;
            if (other.GetComponent<BulletSniperScript>())
            {
                other.GetComponent<BulletSniperScript>().MagazineChamber = null;
                other.GetComponent<BulletSniperScript>().box1.enabled = true;
            }
        }
    }
}
