// Kind of a shop item; the code reads none yet.
public enum ItemType
{
}
