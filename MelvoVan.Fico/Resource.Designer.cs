#pragma warning disable 1591

namespace MelvoVan.Fico {
	public partial class Resource {

		static Resource () {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues ();
		}

		public class Color {

			// aapt resource value: 0x7f050000
			public const int primary_darker = 2131034112;

			private Color () {
			}
		}

		public class Drawable {

			// aapt resource value: 0x7f070000
			public const int ic_branded_stat_notify_24 = 2131165184;

			// aapt resource value: 0x7f070001
			public const int ic_info = 2131165185;

			// aapt resource value: 0x7f070002
			public const int ic_warning = 2131165186;

			// aapt resource value: 0x7f070003
			public const int icon_garvelia_finanzcockpit = 2131165187;

			// aapt resource value: 0x7f070004
			public const int icon_mytelebanking_finanzcockpit = 2131165188;

			// aapt resource value: 0x7f070005
			public const int icon_retail_finanzcockpit = 2131165189;

			private Drawable () {
			}
		}

		public partial class Styleable {

			public static int[] ActionBar;
			public static int[] ActionBarLayout;
			public static int[] ActionMenuItemView;
			public static int[] ActionMenuView;
			public static int[] ActionMode;
			public static int[] ActivityChooserView;
			public static int[] AlertDialog;
			public static int[] AnimatedStateListDrawableCompat;
			public static int[] AnimatedStateListDrawableItem;
			public static int[] AnimatedStateListDrawableTransition;
			public static int[] AppBarLayout;
			public static int[] AppBarLayoutStates;
			public static int[] AppBarLayout_Layout;
			public static int[] AppCompatImageView;
			public static int[] AppCompatSeekBar;
			public static int[] AppCompatTextHelper;
			public static int[] AppCompatTextView;
			public static int[] AppCompatTheme;
			public static int[] BottomAppBar;
			public static int[] BottomNavigationView;
			public static int[] BottomSheetBehavior_Layout;
			public static int[] ButtonBarLayout;
			public static int[] CardView;
			public static int[] Chip;
			public static int[] ChipGroup;
			public static int[] CircleImageView;
			public static int[] CirclePageIndicator;
			public static int[] CollapsingToolbarLayout;
			public static int[] CollapsingToolbarLayout_Layout;
			public static int[] ColorPickerPopUpView;
			public static int[] ColorStateListItem;
			public static int[] CompoundButton;
			public static int[] CoordinatorLayout;
			public static int[] CoordinatorLayout_Layout;
			public static int[] CorneredImageView;
			public static int[] DesignTheme;
			public static int[] DrawerArrowToggle;
			public static int[] FloatingActionButton;
			public static int[] FloatingActionButton_Behavior_Layout;
			public static int[] FlowLayout;
			public static int[] FontFamily;
			public static int[] FontFamilyFont;
			public static int[] ForegroundLinearLayout;
			public static int[] GradientColor;
			public static int[] GradientColorItem;
			public static int[] IBDot;
			public static int[] IBDotIndicator;
			public static int[] IbFrRippleView;
			public static int[] IBPercentageRelativeLayout;
			public static int[] IconView;
			public static int[] ItemsViewRendererTheme;
			public static int[] LinearLayoutCompat;
			public static int[] LinearLayoutCompat_Layout;
			public static int[] ListPopupWindow;
			public static int[] LoadingImageView;
			public static int[] MaterialButton;
			public static int[] MaterialCardView;
			public static int[] MaterialComponentsTheme;
			public static int[] MediaRouteButton;
			public static int[] MenuGroup;
			public static int[] MenuItem;
			public static int[] MenuView;
			public static int[] NavigationView;
			public static int[] NpsView;
			public static int[] PopupWindow;
			public static int[] PopupWindowBackgroundState;
			public static int[] ProgressWheel;
			public static int[] RecycleListView;
			public static int[] RecyclerView;
			public static int[] ScrimInsetsFrameLayout;
			public static int[] ScrollingViewBehavior_Layout;
			public static int[] SearchView;
			public static int[] SfBusyIndicator;
			public static int[] SfRangeSlider;
			public static int[] SignInButton;
			public static int[] Snackbar;
			public static int[] SnackbarLayout;
			public static int[] Spinner;
			public static int[] StateListDrawable;
			public static int[] StateListDrawableItem;
			public static int[] SwitchCompat;
			public static int[] TabItem;
			public static int[] TabLayout;
			public static int[] TextAppearance;
			public static int[] TextInputLayout;
			public static int[] ThemeEnforcement;
			public static int[] Toolbar;
			public static int[] View;
			public static int[] ViewBackgroundHelper;
			public static int[] ViewPagerIndicator;
			public static int[] ViewStubCompat;
		}
	}
}
#pragma warning restore 1591
