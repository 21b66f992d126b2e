// The host's part of Android: it starts the app's MainLauncher activity and drives its lifecycle.
using Android.App;

ActivityDriver.Start(ActivityDriver.FindMainLauncher(typeof(Basketball.BasketballActivity).Assembly));
