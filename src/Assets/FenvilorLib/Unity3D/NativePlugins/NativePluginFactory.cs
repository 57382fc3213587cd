namespace Assets.FenvilorLib.Unity3D.NativePlugins
{
    /// <summary>
    /// Gives the platform's services; on this build, the phone stand-in.
    /// </summary>
    public class NativePluginFactory
    {
        public INativePlugin GetNativePlugin()
        {
            return new PhoneNativePlugin();
        }
    }
}
