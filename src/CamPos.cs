// Where a spawner's trigger line sits against the camera view.
public enum CamPos
{
    Pre,
    Post,
    Center
}
