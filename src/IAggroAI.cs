/// <summary>
/// An AI that can be alerted, by being hit or near (Aggro) or by seeing its target (AggroVision).
/// </summary>
public interface IAggroAI
{
    void Aggro();
    void AggroVision();
}
