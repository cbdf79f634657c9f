/// <summary>
/// One asset to load from a bundle; LoadBundlesScene only keeps a list of them.
/// </summary>
public class LoadAssetFromBundle
{
}
