// Ids of the app's resources, as the Xamarin.Android build writes them.
[assembly: Android.Runtime.ResourceDesignerAttribute("App.Resource", IsApplication=true)]

namespace App
{
	public partial class Resource
	{
		public partial class Array
		{
			public const int joel = 2130771968;
			public const int michael = 2130771969;
			public const int positive = 2130771970;
			public const int focus = 2130771971;
			public const int encouraging = 2130771972;
			public const int deep = 2130771973;
			public const int imagesa = 2130771974;
			public const int imagesb = 2130771975;
			public const int imagesc = 2130771976;
			public const int imagesd = 2130771977;
			public const int imagese = 2130771978;
			public const int imagesf = 2130771979;
		}

		public partial class Drawable
		{
			public const int joel1 = 2130837504;
			public const int joel2 = 2130837505;
			public const int joel3 = 2130837506;
			public const int michael1 = 2130837507;
			public const int michael2 = 2130837508;
			public const int michael3 = 2130837509;
			public const int positive1 = 2130837510;
			public const int positive2 = 2130837511;
			public const int positive3 = 2130837512;
			public const int focus1 = 2130837513;
			public const int focus2 = 2130837514;
			public const int focus3 = 2130837515;
			public const int encouraging1 = 2130837516;
			public const int encouraging2 = 2130837517;
			public const int encouraging3 = 2130837518;
			public const int deep1 = 2130837519;
			public const int deep2 = 2130837520;
			public const int deep3 = 2130837521;
		}

		public partial class Id
		{
			public const int drawer_layout = 2130903040;
			public const int toolbar = 2130903041;
			public const int nav_view = 2130903042;
			public const int banner = 2130903043;
			public const int joelCard = 2130903044;
			public const int michaelCard = 2130903045;
			public const int positiveCard = 2130903046;
			public const int focusCard = 2130903047;
			public const int encouragingCard = 2130903048;
			public const int deepCard = 2130903049;
			public const int my_recycler_view = 2130903050;
			public const int actionMenuView = 2130903051;
			public const int photo = 2130903052;
			public const int hfval = 2130903053;
			public const int imageView = 2130903054;
			public const int numbers_text = 2130903055;
			public const int typetext = 2130903056;
			public const int action_rate = 2130903057;
		}

		public partial class Layout
		{
			public const int MainFragment = 2130968576;
			public const int secondactivity = 2130968577;
			public const int activity_main = 2130968578;
			public const int recycler1 = 2130968579;
		}

		public partial class Menu
		{
			public const int top_app = 2131034112;
			public const int second = 2131034113;
			public const int third = 2131034114;
			public const int drawer = 2131034115;
		}

		public partial class String
		{
			public const int app_name = 2131099648;
			public const int navigation_drawer_open = 2131099649;
			public const int navigation_drawer_close = 2131099650;
		}

		public partial class Style
		{
			public const int AppTheme_NoActionBar = 2131165184;
		}
	}
}
