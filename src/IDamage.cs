/// <summary>
/// Anything that can take damage. _zone is true for damage coming from a hazard zone.
/// </summary>
public interface IDamage
{
    void Damage(float _dmg, bool _zone);
}
