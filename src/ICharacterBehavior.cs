// Marks the hero, so triggers can tell him from anything else.
public interface ICharacterBehavior
{
}
