#pragma warning disable 1591

namespace MelvoVan.Fico {
	public partial class Resource {
		
		public partial class Styleable {
			
			/// <summary>
			/// Runs once per application domain, before the first access to any Styleable member,
			/// and assigns the arrays in the order written.
			/// </summary>
			static Styleable ()
			{
				// Readers look attributes up by their position in an array. Here 2130968640 is at
				// index 0 and 2130968641 is at index 1, so inserting or removing an entry shifts
				// the index of every id after it. The ids in this array run in ascending order.
				ActionBar = new int[] {
					2130968640,
					2130968641,
					2130968642,
					2130968752,
					2130968753,
					2130968754,
					2130968755,
					2130968756,
					2130968757,
					2130968771,
					2130968776,
					2130968777,
					2130968796,
					2130968840,
					2130968845,
					2130968850,
					2130968851,
					2130968909,
					2130968921,
					2130968970,
					2130969009,
					2130969038,
					2130969061,
					2130969065,
					2130969066,
					2130969129,
					2130969132,
					2130969210,
					2130969220};
				// Holds one id, 16842931, which is also the first entry of
				// CoordinatorLayout_Layout and LinearLayoutCompat_Layout; each array is its own
				// copy, so editing one leaves the others unchanged.
				ActionBarLayout = new int[] {
					16842931};
				// Its only id, 16843071, is also index 0 of CardView and MediaRouteButton.
				ActionMenuItemView = new int[] {
					16843071};
				ActionMenuView = new int[] {
					-1};
				// Five of its six ids also appear in ActionBar; 2130968731 is the one that does
				// not.
				ActionMode = new int[] {
					2130968640,
					2130968641,
					2130968731,
					2130968840,
					2130969132,
					2130969220};
				// Two ids, read at index 0 and index 1.
				ActivityChooserView = new int[] {
					2130968801,
					2130968922};
				// Opens with 16842994, which is also the second id in TabItem and in
				// ViewStubCompat.
				AlertDialog = new int[] {
					16842994,
					2130968685,
					2130968686,
					2130968998,
					2130968999,
					2130969035,
					2130969105,
					2130969106};
				// Same six ids in the same order as StateListDrawable, but kept as a separate
				// array.
				AnimatedStateListDrawableCompat = new int[] {
					16843036,
					16843156,
					16843157,
					16843158,
					16843532,
					16843533};
				// Its second id, 16843161, is the only id of StateListDrawableItem and the first
				// id of AnimatedStateListDrawableTransition.
				AnimatedStateListDrawableItem = new int[] {
					16842960,
					16843161};
				// Four ids, with 16843161 at index 0.
				AnimatedStateListDrawableTransition = new int[] {
					16843161,
					16843849,
					16843850,
					16843851};
				// Index 3, 2130968796, also appears in ActionBar, BottomNavigationView,
				// FloatingActionButton, NavigationView and SnackbarLayout.
				AppBarLayout = new int[] {
					16842964,
					16843919,
					16844096,
					2130968796,
					2130968802,
					2130968991};
				// Four consecutive ids, from 2130969119 to 2130969122.
				AppBarLayoutStates = new int[] {
					2130969119,
					2130969120,
					2130969121,
					2130969122};
				// Two consecutive ids, 2130968989 and 2130968990.
				AppBarLayout_Layout = new int[] {
					2130968989,
					2130968990};
				// Index 0 is 16843033, and the other three ids are read at indexes 1 to 3.
				AppCompatImageView = new int[] {
					16843033,
					2130969116,
					2130969208,
					2130969209};
				// Ids 2130969205 to 2130969207 sit at indexes 1 to 3, after 16843074.
				AppCompatSeekBar = new int[] {
					16843074,
					2130969205,
					2130969206,
					2130969207};
				// Seven ids; 16842804 at index 0 also opens AppCompatTextView, Chip and
				// ThemeEnforcement.
				AppCompatTextHelper = new int[] {
					16842804,
					16843117,
					16843118,
					16843119,
					16843120,
					16843666,
					16843667};
				// The ids 2130968826, 2130968834, 2130969172 and 2130969198 found here are also
				// the last four entries of TextAppearance, in the same order.
				AppCompatTextView = new int[] {
					16842804,
					2130968635,
					2130968636,
					2130968637,
					2130968638,
					2130968639,
					2130968781,
					2130968782,
					2130968783,
					2130968784,
					2130968786,
					2130968787,
					2130968788,
					2130968789,
					2130968823,
					2130968826,
					2130968834,
					2130968978,
					2130968992,
					2130969172,
					2130969198};
				// The longest array in this constructor. Index 0 is 16842839, and index 1 is
				// 16842926, which is also index 0 of MenuView.
				AppCompatTheme = new int[] {
					16842839,
					16842926,
					2130968576,
					2130968577,
					2130968578,
					2130968579,
					2130968580,
					2130968581,
					2130968582,
					2130968583,
					2130968584,
					2130968585,
					2130968586,
					2130968587,
					2130968588,
					2130968590,
					2130968591,
					2130968592,
					2130968593,
					2130968594,
					2130968595,
					2130968596,
					2130968597,
					2130968598,
					2130968599,
					2130968600,
					2130968601,
					2130968602,
					2130968603,
					2130968604,
					2130968605,
					2130968606,
					2130968609,
					2130968623,
					2130968624,
					2130968625,
					2130968626,
					2130968634,
					2130968653,
					2130968678,
					2130968679,
					2130968680,
					2130968681,
					2130968682,
					2130968688,
					2130968689,
					2130968699,
					2130968704,
					2130968738,
					2130968739,
					2130968740,
					2130968741,
					2130968742,
					2130968743,
					2130968744,
					2130968745,
					2130968746,
					2130968749,
					2130968764,
					2130968773,
					2130968774,
					2130968775,
					2130968778,
					2130968780,
					2130968791,
					2130968792,
					2130968793,
					2130968794,
					2130968795,
					2130968850,
					2130968920,
					2130968994,
					2130968995,
					2130968996,
					2130968997,
					2130969000,
					2130969001,
					2130969002,
					2130969003,
					2130969004,
					2130969005,
					2130969006,
					2130969007,
					2130969008,
					2130969052,
					2130969053,
					2130969054,
					2130969060,
					2130969062,
					2130969069,
					2130969085,
					2130969086,
					2130969087,
					2130969097,
					2130969098,
					2130969099,
					2130969100,
					2130969113,
					2130969114,
					2130969144,
					2130969183,
					2130969184,
					2130969185,
					2130969186,
					2130969188,
					2130969189,
					2130969190,
					2130969191,
					2130969194,
					2130969195,
					2130969222,
					2130969223,
					2130969224,
					2130969225,
					2130969232,
					2130969244,
					2130969245,
					2130969246,
					2130969247,
					2130969248,
					2130969249,
					2130969250,
					2130969251,
					2130969252,
					2130969253};
				// Index 0, 2130968643, also appears in FloatingActionButton, MaterialButton and
				// ViewBackgroundHelper.
				BottomAppBar = new int[] {
					2130968643,
					2130968812,
					2130968813,
					2130968814,
					2130968815,
					2130968846};
				// Shares 2130968796, 2130968964, 2130968969, 2130968975 and 2130969034 with
				// NavigationView.
				BottomNavigationView = new int[] {
					2130968796,
					2130968964,
					2130968966,
					2130968968,
					2130968969,
					2130968973,
					2130968974,
					2130968975,
					2130968977,
					2130969034};
				// Four ids with a gap at 2130968649, which is the single id of
				// ScrollingViewBehavior_Layout.
				BottomSheetBehavior_Layout = new int[] {
					2130968647,
					2130968648,
					2130968650,
					2130968651};
				// A single id, read at index 0.
				ButtonBarLayout = new int[] {
					2130968627};
				// Indexes 0 and 1, 16843071 and 16843072, match the first two ids of
				// MediaRouteButton.
				CardView = new int[] {
					16843071,
					16843072,
					2130968692,
					2130968693,
					2130968694,
					2130968695,
					2130968696,
					2130968697,
					2130968758,
					2130968759,
					2130968760,
					2130968761,
					2130968762};
				// Shares 2130968844, 2130969090 and 2130969103 with FloatingActionButton, and
				// 16842804 at index 0 with AppCompatTextView.
				Chip = new int[] {
					16842804,
					16842923,
					16843039,
					16843087,
					16843237,
					2130968701,
					2130968702,
					2130968703,
					2130968705,
					2130968706,
					2130968707,
					2130968709,
					2130968710,
					2130968711,
					2130968712,
					2130968713,
					2130968714,
					2130968719,
					2130968720,
					2130968721,
					2130968724,
					2130968725,
					2130968726,
					2130968727,
					2130968728,
					2130968729,
					2130968730,
					2130968844,
					2130968910,
					2130968914,
					2130969090,
					2130969103,
					2130969196,
					2130969199};
				ChipGroup = new int[] {
					2130968700,
					2130968715,
					2130968716,
					2130968717,
					2130969107,
					2130969108};
				// Four consecutive ids, from 2130968905 to 2130968908.
				CircleImageView = new int[] {
					2130968905,
					2130968906,
					2130968907,
					2130968908};
				// Eight ids from 2130969235 to 2130969243 with 2130969236 left out; that id is the
				// only entry of ViewPagerIndicator.
				CirclePageIndicator = new int[] {
					2130969235,
					2130969237,
					2130969238,
					2130969239,
					2130969240,
					2130969241,
					2130969242,
					2130969243};
				// Shares 2130969210 with ActionBar and Toolbar.
				CollapsingToolbarLayout = new int[] {
					2130968734,
					2130968735,
					2130968763,
					2130968803,
					2130968804,
					2130968805,
					2130968806,
					2130968807,
					2130968808,
					2130968809,
					2130969092,
					2130969094,
					2130969124,
					2130969210,
					2130969211,
					2130969221};
				// Two consecutive ids, 2130968984 and 2130968985.
				CollapsingToolbarLayout_Layout = new int[] {
					2130968984,
					2130968985};
				ColorPickerPopUpView = new int[] {
					2130969233};
				// Index 0, 16843173, is also index 0 of GradientColorItem.
				ColorStateListItem = new int[] {
					16843173,
					16843551,
					2130968628};
				// Index 0 is 16843015, and the other three ids follow in ascending order.
				CompoundButton = new int[] {
					16843015,
					2130968683,
					2130968690,
					2130968691};
				CoordinatorLayout = new int[] {
					2130968976,
					2130969123};
				// Starts with 16842931, like ActionBarLayout and LinearLayoutCompat_Layout, and
				// six ids follow it.
				CoordinatorLayout_Layout = new int[] {
					16842931,
					2130968981,
					2130968982,
					2130968983,
					2130968986,
					2130968987,
					2130968988};
				CorneredImageView = new int[] {
					2130968870,
					2130968871};
				// Its two ids are the first two of MaterialComponentsTheme, at the same indexes.
				DesignTheme = new int[] {
					2130968656,
					2130968657};
				// Eight ids, in ascending order.
				DrawerArrowToggle = new int[] {
					2130968630,
					2130968631,
					2130968645,
					2130968737,
					2130968785,
					2130968837,
					2130969112,
					2130969201};
				// Opens with 2130968643 and 2130968644, the same pair that ViewBackgroundHelper
				// holds at indexes 1 and 2.
				FloatingActionButton = new int[] {
					2130968643,
					2130968644,
					2130968652,
					2130968796,
					2130968816,
					2130968817,
					2130968844,
					2130968852,
					2130968930,
					2130968931,
					2130968932,
					2130968933,
					2130968934,
					2130968935,
					2130968936,
					2130969016,
					2130969064,
					2130969090,
					2130969103,
					2130969231};
				// A single id, 2130968646.
				FloatingActionButton_Behavior_Layout = new int[] {
					2130968646};
				FlowLayout = new int[] {
					2130968971,
					2130968993};
				// Six consecutive ids, from 2130968827 to 2130968832.
				FontFamily = new int[] {
					2130968827,
					2130968828,
					2130968829,
					2130968830,
					2130968831,
					2130968832};
				// Index 5 is 2130968825. Index 7, 2130968834, also appears in AppCompatTextView
				// and TextAppearance.
				FontFamilyFont = new int[] {
					16844082,
					16844083,
					16844095,
					16844143,
					16844144,
					2130968825,
					2130968833,
					2130968834,
					2130968835,
					2130969230};
				ForegroundLinearLayout = new int[] {
					16843017,
					16843264,
					2130968836};
				// Twelve ids, none of them repeated.
				GradientColor = new int[] {
					16843165,
					16843166,
					16843169,
					16843170,
					16843171,
					16843172,
					16843265,
					16843275,
					16844048,
					16844049,
					16844050,
					16844051};
				// Index 0, 16843173, matches index 0 of ColorStateListItem.
				GradientColorItem = new int[] {
					16843173,
					16844052};
				// IBDot and IBDotIndicator between them cover every id from 2130968853 to
				// 2130968866, interleaved, but they share none.
				IBDot = new int[] {
					2130968853,
					2130968854,
					2130968856,
					2130968857,
					2130968858,
					2130968864};
				IBDotIndicator = new int[] {
					2130968855,
					2130968859,
					2130968860,
					2130968861,
					2130968862,
					2130968863,
					2130968865,
					2130968866};
				// Ten consecutive ids, from 2130968892 to 2130968901.
				IbFrRippleView = new int[] {
					2130968892,
					2130968893,
					2130968894,
					2130968895,
					2130968896,
					2130968897,
					2130968898,
					2130968899,
					2130968900,
					2130968901};
				IBPercentageRelativeLayout = new int[] {
					2130969015};
				// The ids 16842901 and 16842904 at indexes 0 and 1 are also in TextAppearance, at
				// indexes 0 and 3.
				IconView = new int[] {
					16842901,
					16842904,
					16842965,
					2130968940};
				ItemsViewRendererTheme = new int[] {
					2130968736};
				// Index 0, 16842927, is also index 0 of Toolbar, and index 1, 16842948, is index 0
				// of RecyclerView.
				LinearLayoutCompat = new int[] {
					16842927,
					16842948,
					16843046,
					16843047,
					16843048,
					2130968777,
					2130968779,
					2130969017,
					2130969102};
				// Four ids, with 16842931 at index 0.
				LinearLayoutCompat_Layout = new int[] {
					16842931,
					16842996,
					16842997,
					16843137};
				ListPopupWindow = new int[] {
					16843436,
					16843437};
				LoadingImageView = new int[] {
					2130968723,
					2130968918,
					2130968919};
				// Its last two ids, 2130969125 and 2130969126, make up MaterialCardView;
				// 2130968915 and 2130968916 are also in MenuItem.
				MaterialButton = new int[] {
					16843191,
					16843192,
					16843193,
					16843194,
					2130968643,
					2130968644,
					2130968766,
					2130968909,
					2130968911,
					2130968912,
					2130968913,
					2130968915,
					2130968916,
					2130969090,
					2130969125,
					2130969126};
				// The same two ids that end MaterialButton, here at indexes 0 and 1.
				MaterialCardView = new int[] {
					2130969125,
					2130969126};
				// Indexes 0 and 1 match DesignTheme. The ids 2130968738, 2130968739, 2130968745,
				// 2130968746 and 2130968795 also appear in AppCompatTheme.
				MaterialComponentsTheme = new int[] {
					2130968656,
					2130968657,
					2130968708,
					2130968718,
					2130968722,
					2130968738,
					2130968739,
					2130968745,
					2130968746,
					2130968748,
					2130968795,
					2130968824,
					2130969011,
					2130969012,
					2130969039,
					2130969093,
					2130969109,
					2130969168,
					2130969173,
					2130969174,
					2130969175,
					2130969176,
					2130969177,
					2130969178,
					2130969179,
					2130969180,
					2130969181,
					2130969182,
					2130969187,
					2130969192,
					2130969193,
					2130969197};
				// Indexes 0 and 1 hold the same pair as CardView.
				MediaRouteButton = new int[] {
					16843071,
					16843072,
					2130968810,
					2130968811,
					2130969021};
				// Five of its six ids are also in MenuItem; 16843232 is the exception.
				MenuGroup = new int[] {
					16842766,
					16842960,
					16843156,
					16843230,
					16843231,
					16843232};
				// Shares 2130968915 and 2130968916 with MaterialButton.
				MenuItem = new int[] {
					16842754,
					16842766,
					16842960,
					16843014,
					16843156,
					16843230,
					16843231,
					16843233,
					16843234,
					16843235,
					16843236,
					16843237,
					16843375,
					2130968589,
					2130968607,
					2130968608,
					2130968629,
					2130968751,
					2130968915,
					2130968916,
					2130969046,
					2130969101,
					2130969226};
				MenuView = new int[] {
					16842926,
					16843052,
					16843053,
					16843054,
					16843055,
					16843056,
					16843057,
					2130969063,
					2130969127};
				NavigationView = new int[] {
					16842964,
					16842973,
					16843039,
					2130968796,
					2130968839,
					2130968964,
					2130968965,
					2130968967,
					2130968969,
					2130968972,
					2130968975,
					2130969034};
				// Six consecutive ids, from 2130969040 to 2130969045.
				NpsView = new int[] {
					2130969040,
					2130969041,
					2130969042,
					2130969043,
					2130969044,
					2130969045};
				// Index 0, 16843126, is also index 1 of Spinner.
				PopupWindow = new int[] {
					16843126,
					16843465,
					2130969047};
				PopupWindowBackgroundState = new int[] {
					2130969118};
				// Twelve consecutive ids, from 2130968611 to 2130968622.
				ProgressWheel = new int[] {
					2130968611,
					2130968612,
					2130968613,
					2130968614,
					2130968615,
					2130968616,
					2130968617,
					2130968618,
					2130968619,
					2130968620,
					2130968621,
					2130968622};
				// Two ids with a gap between them; the ids in that gap, 2130969049 and 2130969050,
				// belong to View.
				RecycleListView = new int[] {
					2130969048,
					2130969051};
				// Twelve ids, with 16842948 at index 0.
				RecyclerView = new int[] {
					16842948,
					16842987,
					16842993,
					2130968818,
					2130968819,
					2130968820,
					2130968821,
					2130968822,
					2130968980,
					2130969089,
					2130969111,
					2130969117};
				ScrimInsetsFrameLayout = new int[] {
					2130968923};
				ScrollingViewBehavior_Layout = new int[] {
					2130968649};
				// Index 1, 16843039, is also in Chip, NavigationView and SnackbarLayout.
				SearchView = new int[] {
					16842970,
					16843039,
					16843296,
					16843364,
					2130968724,
					2130968750,
					2130968772,
					2130968838,
					2130968917,
					2130968979,
					2130969067,
					2130969068,
					2130969095,
					2130969096,
					2130969128,
					2130969133,
					2130969234};
				// Nine consecutive ids, from 2130968669 to 2130968677.
				SfBusyIndicator = new int[] {
					2130968669,
					2130968670,
					2130968671,
					2130968672,
					2130968673,
					2130968674,
					2130968675,
					2130968676,
					2130968677};
				// Fifteen consecutive ids, from 2130969070 to 2130969084.
				SfRangeSlider = new int[] {
					2130969070,
					2130969071,
					2130969072,
					2130969073,
					2130969074,
					2130969075,
					2130969076,
					2130969077,
					2130969078,
					2130969079,
					2130969080,
					2130969081,
					2130969082,
					2130969083,
					2130969084};
				SignInButton = new int[] {
					2130968687,
					2130968747,
					2130969091};
				// Index 0, 2130969109, also appears in MaterialComponentsTheme.
				Snackbar = new int[] {
					2130969109,
					2130969110};
				SnackbarLayout = new int[] {
					16843039,
					2130968796,
					2130969013};
				Spinner = new int[] {
					16842930,
					16843126,
					16843131,
					16843362,
					2130969061};
				// Same six ids as AnimatedStateListDrawableCompat.
				StateListDrawable = new int[] {
					16843036,
					16843156,
					16843157,
					16843158,
					16843532,
					16843533};
				StateListDrawableItem = new int[] {
					16843161};
				// Index 2, 16843074, is index 0 of AppCompatSeekBar.
				SwitchCompat = new int[] {
					16843044,
					16843045,
					16843074,
					2130969104,
					2130969115,
					2130969142,
					2130969143,
					2130969145,
					2130969202,
					2130969203,
					2130969204,
					2130969227,
					2130969228,
					2130969229};
				// Index 2, 16843087, also appears in Chip.
				TabItem = new int[] {
					16842754,
					16842994,
					16843087};
				// Twenty-five ids from 2130969146 to 2130969171, skipping 2130969168.
				TabLayout = new int[] {
					2130969146,
					2130969147,
					2130969148,
					2130969149,
					2130969150,
					2130969151,
					2130969152,
					2130969153,
					2130969154,
					2130969155,
					2130969156,
					2130969157,
					2130969158,
					2130969159,
					2130969160,
					2130969161,
					2130969162,
					2130969163,
					2130969164,
					2130969165,
					2130969166,
					2130969167,
					2130969169,
					2130969170,
					2130969171};
				// Sixteen ids; the last four also appear in AppCompatTextView.
				TextAppearance = new int[] {
					16842901,
					16842902,
					16842903,
					16842904,
					16842906,
					16842907,
					16843105,
					16843106,
					16843107,
					16843108,
					16843692,
					16844165,
					2130968826,
					2130968834,
					2130969172,
					2130969198};
				// Twenty-eight ids, with 16842906 at index 0.
				TextInputLayout = new int[] {
					16842906,
					16843088,
					2130968658,
					2130968659,
					2130968660,
					2130968661,
					2130968662,
					2130968663,
					2130968664,
					2130968665,
					2130968666,
					2130968767,
					2130968768,
					2130968769,
					2130968770,
					2130968799,
					2130968800,
					2130968841,
					2130968842,
					2130968843,
					2130968847,
					2130968848,
					2130968849,
					2130969055,
					2130969056,
					2130969057,
					2130969058,
					2130969059};
				// Index 0, 16842804, matches index 0 of AppCompatTextHelper.
				ThemeEnforcement = new int[] {
					16842804,
					2130968797,
					2130968798};
				// Shares the run from 2130968752 to 2130968757 with ActionBar.
				Toolbar = new int[] {
					16842927,
					16843072,
					2130968684,
					2130968732,
					2130968733,
					2130968752,
					2130968753,
					2130968754,
					2130968755,
					2130968756,
					2130968757,
					2130969009,
					2130969010,
					2130969014,
					2130969034,
					2130969036,
					2130969037,
					2130969061,
					2130969129,
					2130969130,
					2130969131,
					2130969210,
					2130969212,
					2130969213,
					2130969214,
					2130969215,
					2130969216,
					2130969217,
					2130969218,
					2130969219};
				View = new int[] {
					16842752,
					16842970,
					2130969049,
					2130969050,
					2130969200};
				ViewBackgroundHelper = new int[] {
					16842964,
					2130968643,
					2130968644};
				ViewPagerIndicator = new int[] {
					2130969236};
				// Index 1, 16842994, is index 0 of AlertDialog.
				ViewStubCompat = new int[] {
					16842960,
					16842994,
					16842995};
				// Called last, once every array has been assigned; the static constructor of Xml
				// makes the same call.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues ();
			}
			
			/// <summary>
			/// Private, so Styleable cannot be instantiated from outside and its arrays are reached
			/// statically.
			/// </summary>
			private Styleable ()
			{
			}
		}
		
		/// <summary>
		/// Holds two resource ids as const fields. Their values are fixed at compile time and
		/// copied into the code that reads them.
		/// </summary>
		public class Xml {
			
			// aapt resource value: 0x7f140000
			public const int image_share_filepaths = 2132017152;
			
			// aapt resource value: 0x7f140001
			public const int xamarin_essentials_fileprovider_file_paths = 2132017153;
			
			/// <summary>
			/// Runs before the first access to a static member of Xml. Reading one of the const
			/// fields above does not count as such an access, because the value is already in the
			/// caller.
			/// </summary>
			static Xml () {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues ();
			}
			
			private Xml () {
			}
		}
	}
}
#pragma warning restore 1591
