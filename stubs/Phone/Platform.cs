// Stand-in for the phone's Xamarin.Forms platform: answers the calls the pages make, by name.
using System;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

/// <summary>
/// Fakes the platform by method name; BeginInvokeOnMainThread runs at once rather than queuing on a
/// UI thread.
/// </summary>
public class Platform : DispatchProxy
{
    public static void Init()
    {
        Device.PlatformServices = Create<IPlatformServices, Platform>();
        DependencyService.RegisterSingleton(Create<ISystemResourcesProvider, Platform>());
    }

    protected override object Invoke(MethodInfo method, object[] args)
    {
        switch (method.Name)
        {
            case "BeginInvokeOnMainThread": ((Action)args[0])(); return null;
            case "get_IsInvokeRequired": return false;
            case "get_RuntimePlatform": return Device.Android;
            case "get_RequestedTheme": return OSAppTheme.Unspecified;
            case "GetAssemblies": return AppDomain.CurrentDomain.GetAssemblies();
            case "GetNamedSize": return 14.0;
            case "GetSystemResources": return new ResourceDictionary();
            case "GetUserStoreForApplication": return Create<IIsolatedStorageFile, Platform>();
            case "GetDirectoryExistsAsync": return Task.FromResult(true);
        }
        throw new NotSupportedException(method.Name);
    }
}
