// Plays Android's part for the app, and no more: installs it on the device stand-in, starts
// MainActivity and prints what the screen then shows. As Firebase would, it hands the app a new push
// token and push messages.
// Usage: dotnet run --project examples/Launcher -- [--package NAME] [--landscape] [--sdk LEVEL]
//        [--push-backend URL] [--token TOKEN] [--push TITLE BODY PAYLOAD]...
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android;
using Android.Graphics.Drawables;
using Android.Views;
using Firebase.Iid;
using Firebase.Messaging;
using Google.Android.Material.Tabs;
using MelvoVan.Fico;
using MelvoVan.Fico.Services.Firebase;
using MelvoVan.Fico.Services.Push;
using MelvoVan.Fico.UI.Controls;
using ViewExtensions = MelvoVan.Fico.UI.Controls.ViewExtensions;
using Plugin.Settings;

string Option(string name) => Array.IndexOf(args, name) is var i && i >= 0 && i + 1 < args.Length ? args[i + 1] : null;

// The app's main thread: async work of the app runs here until none is left.
var looper = new MainLooper();
SynchronizationContext.SetSynchronizationContext(looper);

AndroidDevice.Install(AppContext.BaseDirectory, typeof(MelvoVan.Fico.Resource), Option("--package"));
if (args.Contains("--landscape"))
    AndroidDevice.Orientation = Android.Content.Res.Orientation.Landscape;
if (Option("--sdk") is string sdk)
    Android.OS.Build.VERSION.SdkInt = (Android.OS.BuildVersionCodes)int.Parse(sdk);
if (Option("--push-backend") is string backend)
    CrossSettings.Current.AddOrUpdateValue(PushIdManager.BackendUrlSetting, backend);

var activity = AndroidDevice.Launch(typeof(MainActivity));
Console.WriteLine($"Started {AndroidDevice.PackageName} {AndroidDevice.VersionName} ({AndroidDevice.VersionCode}) on API {(int)Android.OS.Build.VERSION.SdkInt}, {AndroidDevice.Orientation}");

if (Option("--token") is string token)
{
    FirebaseInstanceId.Instance.Token = token;
    new FicoFirebaseIdService().OnTokenRefresh();
    looper.RunUntilIdle();
    Console.WriteLine("Push token stored: " + System.Text.Encoding.ASCII.GetString(PushInfo.DeviceToken));
}

for (var i = Array.IndexOf(args, "--push"); i >= 0 && i + 3 < args.Length; i = Array.IndexOf(args, "--push", i + 1))
    new FicoFirebaseMessagingService().OnMessageReceived(new RemoteMessage(args[i + 1], args[i + 2], new Dictionary<string, string> { ["payload"] = args[i + 3] }));
looper.RunUntilIdle();

var mainPage = (FicoMainNavigationTabbedPage)Xamarin.Forms.Application.Current.MainPage;
var tabs = ((ViewGroup)activity.ContentView).FindChildOfType<TabLayout>();
Console.WriteLine($"Main page: {tabs.TabCount} tabs, current \"{mainPage.CurrentPage.Title}\"");
for (var t = 0; t < tabs.TabCount; t++)
{
    var tab = tabs.GetTabAt(t);
    var badge = tab.View.FindChildOfType<DroidBadgeView>();
    var colour = (tab.View.Background as ColorDrawable)?.Color.ToString() ?? "default";
    var badgeText = badge == null ? "" : badge.Visibility == ViewStates.Visible ? $", badge \"{badge.Text}\"{(badge.IsActive ? "" : " (inactive)")}" : ", badge hidden";
    Console.WriteLine($"  [{t}] {tab.Text}: background {colour}{badgeText}");
}
foreach (var dialog in AndroidDevice.Dialogs.Where(d => d.IsShowing))
    Console.WriteLine($"Dialog: \"{dialog.Title}\": {dialog.Message} [{dialog.PositiveButton}]");
foreach (var (id, n) in AndroidDevice.Notifications)
    Console.WriteLine($"Notification {id}: \"{n.Title}\": {n.Text} (channel {n.ChannelId ?? "none"}, large icon {n.LargeIcon?.Source})");

/// <summary>
/// Android's main looper: runs what the app posts to its main thread, until the app's async work
/// (its async void methods) is done.
/// </summary>
class MainLooper : SynchronizationContext
{
    readonly BlockingCollection<(SendOrPostCallback Callback, object State)> _queue = new();
    int _operations;

    public override void Post(SendOrPostCallback d, object state) => _queue.Add((d, state));

    public override void OperationStarted() => Interlocked.Increment(ref _operations);

    public override void OperationCompleted()
    {
        Interlocked.Decrement(ref _operations);
        _queue.Add((_ => { }, null));
    }

    public void RunUntilIdle()
    {
        while (Volatile.Read(ref _operations) > 0 && _queue.TryTake(out var work, TimeSpan.FromSeconds(30)))
            work.Callback(work.State);
    }
}
