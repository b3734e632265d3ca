using UnityEngine;

//Notre entité a qui l'on vas envoyer des infos
public class SoundEntity : Observer
{
    /// <summary>
    /// Object that asked for the information.
    /// </summary>
    private GameObject soundEntity; //Entité demandeuse d'info
    private SoundEntityEvent soundEntityEvent; //Type d'information demandée

    /// <summary>
    /// Keeps the requester and the event that will be asked for a position on each notification.
    /// </summary>
    public SoundEntity(GameObject _entity, SoundEntityEvent _event) //Un constructeur pour l'initialiser rapidement
    {
        soundEntity = _entity; //Non de l'entité
        soundEntityEvent = _event; //Non de l'information demandé
    }

    /// <summary>
    /// Called by Subject.Notify. The position read from the event goes through ReturnPosition, and
    /// the returned value is not stored here.
    /// </summary>
    public override void OnNotify() //Info demandé
    {
        ReturnPosition(soundEntityEvent.GetPosition());
    }

    public Vector3 ReturnPosition(Vector3 _pos) //Reçoit les infos
    {
        return _pos; //Return la position que l'on reçoit
    }


}

public abstract class SoundEntityEvent //Evénement/types d'infos demandées
{
    public abstract Vector3 GetPosition(); //La position
}

/// <summary>
/// Returns the same fixed point on every call, whatever object holds it.
/// </summary>
public class GetPosSound : SoundEntityEvent //Une classe gérant la récupération de la position de l'objet
{
    public override Vector3 GetPosition()
    {
        return new Vector3(10, 0.5f, 15); //Return la positon de l'objet a envoyer
    }
}
