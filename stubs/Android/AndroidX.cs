// Stand-ins for AndroidX (Core.App, ViewPager) and Google.Android.Material.Tabs, which need
// Android's workload: the members the app calls, on the views and device state of Mono.Android's
// stand-in.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;

namespace AndroidX.ViewPager.Widget
{
    public class ViewPager : ViewGroup
    {
        public ViewPager(Context context) : base(context) { }
    }
}

namespace AndroidX.Core.App
{
    public class NotificationManagerCompat
    {
        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat();

        public bool AreNotificationsEnabled() => Android.AndroidDevice.NotificationsEnabled;
    }

    public static class NotificationCompat
    {
        public class Builder
        {
            readonly Notification _notification = new Notification();

            public Builder(Context context) { }

            public Builder SetSmallIcon(int icon) => Set(() => _notification.SmallIcon = icon);
            public Builder SetLargeIcon(Bitmap icon) => Set(() => _notification.LargeIcon = icon);
            public Builder SetContentTitle(string title) => Set(() => _notification.Title = title);
            public Builder SetContentText(string text) => Set(() => _notification.Text = text);
            public Builder SetChannelId(string channelId) => Set(() => _notification.ChannelId = channelId);
            /// <summary>
            /// The flag is ignored in this stub, unlike Android, where auto-cancel removes the
            /// notification when the user taps it.
            /// </summary>
            public Builder SetAutoCancel(bool autoCancel) => this;
            public Builder SetSound(Android.Net.Uri sound) => Set(() => _notification.Sound = sound);
            /// <summary>
            /// The intent is dropped in this stub, so tapping a notification starts nothing, unlike
            /// Android.
            /// </summary>
            public Builder SetContentIntent(PendingIntent intent) => this;

            Builder Set(Action set)
            {
                set();
                return this;
            }

            /// <summary>
            /// Every call in this stub returns the same Notification, so later setter calls change
            /// an already built one, unlike Android, where each build makes a new notification.
            /// </summary>
            public Notification Build() => _notification;
        }
    }
}

namespace Google.Android.Material.Tabs
{
    /// <summary>Its first child is the tab strip, a LinearLayout holding one view per tab.</summary>
    public class TabLayout : ViewGroup
    {
        public const int StateSelected = 16842913;

        readonly LinearLayout _strip;
        readonly List<Tab> _tabs = new List<Tab>();

        public TabLayout(Context context) : base(context)
        {
            AddView(_strip = new LinearLayout(context));
            MeasuredHeight = (int)(48 * Resources.DisplayMetrics.Density);
        }

        public event EventHandler<TabSelectedEventArgs> TabSelected;
        public event EventHandler<TabReselectedEventArgs> TabReselected;

        public int TabCount => _tabs.Count;
        public int SelectedTabPosition { get; private set; } = -1;
        public int SelectedTabIndicatorColor { get; private set; }
        public ColorStateList TabTextColors { get; private set; }

        public Tab NewTab() => new Tab(this);

        /// <summary>
        /// No tab is selected on adding here, so SelectedTabPosition stays -1 until Select is
        /// called, unlike Android, where the first tab added is selected.
        /// </summary>
        public void AddTab(Tab tab)
        {
            tab.Position = _tabs.Count;
            _tabs.Add(tab);
            _strip.AddView(tab.View);
        }

        public Tab GetTabAt(int index) => index >= 0 && index < _tabs.Count ? _tabs[index] : null;

        public void SetSelectedTabIndicatorColor(int color) => SelectedTabIndicatorColor = color;

        public void SetTabTextColors(int normalColor, int selectedColor) =>
            TabTextColors = new ColorStateList(new[] { new[] { StateSelected }, new int[0] }, new[] { selectedColor, normalColor });

        public class TabSelectedEventArgs : EventArgs
        {
            public Tab Tab { get; set; }
        }

        public class TabReselectedEventArgs : EventArgs
        {
            public Tab Tab { get; set; }
        }

        /// <summary>A tab's view holds its icon (an ImageView) and its title (a TextView).</summary>
        public class Tab : Java.Lang.Object
        {
            readonly TabLayout _parent;
            readonly ImageView _icon;
            readonly TextView _text;

            internal Tab(TabLayout parent)
            {
                _parent = parent;
                View = new LinearLayout(parent.Context);
                View.AddView(_icon = new ImageView(parent.Context));
                View.AddView(_text = new TextView(parent.Context));
            }

            public LinearLayout View { get; }
            public View CustomView { get; set; }
            public int Position { get; internal set; }
            public string Text => _text.Text;
            public Drawable Icon => _icon.Drawable;

            public Tab SetText(string text)
            {
                _text.Text = text;
                return this;
            }

            public Tab SetIcon(Drawable icon)
            {
                _icon.SetImageDrawable(icon);
                return this;
            }

            /// <summary>The user taps the tab: the selected tab is reselected, any other selected.</summary>
            public void Select()
            {
                if (_parent.SelectedTabPosition == Position)
                {
                    _parent.TabReselected?.Invoke(_parent, new TabReselectedEventArgs { Tab = this });
                    return;
                }
                _parent.SelectedTabPosition = Position;
                _parent.TabSelected?.Invoke(_parent, new TabSelectedEventArgs { Tab = this });
            }
        }
    }
}
