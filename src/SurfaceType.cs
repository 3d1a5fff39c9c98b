/// <summary>
/// What a surface is made of; picks the bullet mark.
/// </summary>
public enum SurfaceType
{
    Concrete,
    Metal,
    Flesh
}
