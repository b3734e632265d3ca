/// <summary>
/// An AI that can attack a damageable target.
/// </summary>
public interface IAttackAI
{
    void Attack(IDamage damageable);
}
