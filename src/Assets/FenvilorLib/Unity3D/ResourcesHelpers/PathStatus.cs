/*
 * Four results of checking a resource path, numbered from EmptyPath as zero.
 */
namespace Assets.FenvilorLib.Unity3D.ResourcesHelpers
{
    public enum PathStatus
    {
        EmptyPath,
        CorrectPath,
        FileDoesNotExist,
        OutsideOfResources
    }
}
