/*
 * Tracks the player's life and death. IDamage.Damage subtracts damage and plays hurt and death
 * sounds. On death it refills life to 100, asks TransitionFondue for a transition to the start
 * position unless the hit came from a zone, and sets ChangeState. Update then disables the
 * CharacterController while dead, and enables it again after EndOfDie clears isDead. A death
 * inside a zone is instead handled in OnTriggerStay, which moves the player to a grandchild of the
 * ZoneMalus object.
 */
using UnityEngine;

public class PlayerStats : MonoBehaviour, IDamage
{
	[SerializeField]
	private float life = 100;
	bool isDead;
    bool inZone;
    GameObject zoneRespawn;
    Vector3 startSpawn;

    private FMOD.Studio.EventInstance TakeDamageSE;
    private FMOD.Studio.EventInstance TakeDeadSE;

    [SerializeField]
    CharacterController playerControler;
    private bool ChangeState;

    // Use this for initialization
    void Start()
	{
        // Captured once, so every death outside a zone returns to this position.
        startSpawn = gameObject.transform.position;
        isDead = false;
        inZone = false;
    }

	// Update is called once per frame
	void Update() {
		
		if (ChangeState)
		{
			if (isDead)
			{
				playerControler.enabled = false;
				ChangeState = false;
			}
			else
			{
				if (!isDead)
				{
					playerControler.enabled = true;
                    ChangeState = false;
                }
			}
		}
	}

    public float GetLife()
    {
        return life;
    }

	public void HealPlayer(int _heal)
	{
		life += _heal;
		// Capped at 100; a negative amount lowers life with no floor.
		life = (life > 100) ? 100 : life;
	}

	void IDamage.Damage(float _dmg, bool _zone)
	{
        inZone = _zone;
        if (!isDead)
        {
            PlayFeedBackDamaged();
            life -= _dmg;
        }

        // Example: with life 10 and damage 25, life becomes -15, and this branch marks death and
        // resets life to 100 in the same call.
        if (life <= 0)
        {
            isDead = true;
            PlayFeedBackDie();
            if (!_zone) FindObjectOfType<TransitionFondue>().SetTransition(startSpawn);
            life = 100;
			ChangeState = true;
		}
	}

    void OnTriggerStay(Collider other)
    {
        if (isDead && inZone)
        {
            if (other.GetComponent<ZoneMalus>() != null)
            {
                if (other.transform.childCount != 0)
                {
                    // The target is the first child of the zone object's first child.
                    zoneRespawn = other.transform.GetChild(0).GetChild(0).gameObject;
                    if (zoneRespawn != null)
                    {
                        FindObjectOfType<TransitionFondue>().SetTransition(zoneRespawn.transform.position);
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                inZone = false;
            }
        }
    }
    public void EndOfDie()
    {
        isDead = false;
        ChangeState = true;
    }

    public void PlayFeedBackDamaged()
    {
        // A new sound starts only after the previous instance has stopped, so rapid hits do not
        // stack.
        if (SoundManager.Instance.SoundState(TakeDamageSE) == FMOD.Studio.PLAYBACK_STATE.STOPPED)
        {
            TakeDamageSE = SoundManager.Instance.PlaymouvingSong(GetComponent<Rigidbody>().gameObject, SoundManager.SoundName.HURTS);
        }
    }

    public void PlayFeedBackDie()
    {
        if (SoundManager.Instance.SoundState(TakeDeadSE) == FMOD.Studio.PLAYBACK_STATE.STOPPED)
        {
            TakeDeadSE = SoundManager.Instance.PlaymouvingSong(GetComponent<Rigidbody>().gameObject, SoundManager.SoundName.DEATH);
        }
    }
}
