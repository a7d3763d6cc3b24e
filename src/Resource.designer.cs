#pragma warning disable 1591

[assembly: global::Android.Runtime.ResourceDesignerAttribute("Park.Droid.Resource", IsApplication=true)]

namespace Park.Droid
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues()
		{
		}
		
		public partial class Animation
		{
			
			// aapt resource value: 0x7f040000
			public const int in_from_bottom = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int in_from_left = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int in_from_right = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int out_to_bottom = 2130968579;
			
			// aapt resource value: 0x7f040004
			public const int out_to_left = 2130968580;
			
			// aapt resource value: 0x7f040005
			public const int out_to_right = 2130968581;
			
			// aapt resource value: 0x7f040006
			public const int stay = 2130968582;
			
			static Animation()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation()
			{
			}
		}
		
		public partial class Attribute
		{
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public partial class Color
		{
			
			// aapt resource value: 0x7f060000
			public const int FooterTextSelector = 2131099648;
			
			// aapt resource value: 0x7f060001
			public const int TabSelector = 2131099649;
			
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color()
			{
			}
		}
		
		public partial class Drawable
		{
			
			// aapt resource value: 0x7f020000
			public const int action_menu = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int b_fabuchewei = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int b_fabuchewei_select = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int b_index = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int b_jishichewei = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int b_jishichewei_select = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int b_yuyue = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int b_yuyue_select = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int back = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int bg = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int Blue = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int blueButton = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int blueyuan = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int border = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int center_car = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int center_message = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int center_message_red = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int center_order = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int center_park = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int center_rz = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int center_setting = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int center_user = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int Circle = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int dadian = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int depot = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int Detailed = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int dingwei = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int down = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int EditText = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int FaBuSelector = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int fbcw = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int FooterSelector = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int Geo = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int gray = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int gray_down = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int green = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int huiborder = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int huiyuan = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int i_for_p = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int Icon = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int index = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int IndexSelector = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int iPhone = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int jian = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int JiShiSelector = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int js = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int leavetime = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int line_blue = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int line_hui = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int line_orange = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int line_white = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int Loading = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int location = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int loginButton = 2130837557;
			
			// aapt resource value: 0x7f020036
			public const int logo = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int map_jiao = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int map_star = 2130837560;
			
			// aapt resource value: 0x7f020039
			public const int map_user = 2130837561;
			
			// aapt resource value: 0x7f02003a
			public const int MapRectangle = 2130837562;
			
			// aapt resource value: 0x7f02003b
			public const int menu = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int money = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int Orange = 2130837565;
			
			// aapt resource value: 0x7f02003e
			public const int orange_to = 2130837566;
			
			// aapt resource value: 0x7f02003f
			public const int orangeborder = 2130837567;
			
			// aapt resource value: 0x7f020040
			public const int orangeButton = 2130837568;
			
			// aapt resource value: 0x7f020041
			public const int order_address = 2130837569;
			
			// aapt resource value: 0x7f020042
			public const int order_addtime = 2130837570;
			
			// aapt resource value: 0x7f020043
			public const int order_car = 2130837571;
			
			// aapt resource value: 0x7f020044
			public const int order_fukuantime = 2130837572;
			
			// aapt resource value: 0x7f020045
			public const int order_liuyan = 2130837573;
			
			// aapt resource value: 0x7f020046
			public const int order_money = 2130837574;
			
			// aapt resource value: 0x7f020047
			public const int order_no = 2130837575;
			
			// aapt resource value: 0x7f020048
			public const int order_parkmoney = 2130837576;
			
			// aapt resource value: 0x7f020049
			public const int order_shixiaotime = 2130837577;
			
			// aapt resource value: 0x7f02004a
			public const int order_tell = 2130837578;
			
			// aapt resource value: 0x7f02004b
			public const int order_user = 2130837579;
			
			// aapt resource value: 0x7f02004c
			public const int park_select = 2130837580;
			
			// aapt resource value: 0x7f02004d
			public const int ParkTypeSelector = 2130837581;
			
			// aapt resource value: 0x7f02004e
			public const int pay_yuan = 2130837582;
			
			// aapt resource value: 0x7f02004f
			public const int pay_yuan_select = 2130837583;
			
			// aapt resource value: 0x7f020050
			public const int photo = 2130837584;
			
			// aapt resource value: 0x7f020051
			public const int purple = 2130837585;
			
			// aapt resource value: 0x7f020052
			public const int qianhuiBackborder = 2130837586;
			
			// aapt resource value: 0x7f020053
			public const int qianhuiborder = 2130837587;
			
			// aapt resource value: 0x7f020054
			public const int Rectangle = 2130837588;
			
			// aapt resource value: 0x7f020055
			public const int Red = 2130837589;
			
			// aapt resource value: 0x7f020056
			public const int redborder = 2130837590;
			
			// aapt resource value: 0x7f020057
			public const int redButton = 2130837591;
			
			// aapt resource value: 0x7f020058
			public const int redpackage = 2130837592;
			
			// aapt resource value: 0x7f020059
			public const int sanjiao = 2130837593;
			
			// aapt resource value: 0x7f02005a
			public const int search = 2130837594;
			
			// aapt resource value: 0x7f02005b
			public const int Selected = 2130837595;
			
			// aapt resource value: 0x7f02005c
			public const int shuaxin = 2130837596;
			
			// aapt resource value: 0x7f02005d
			public const int TabSelector = 2130837597;
			
			// aapt resource value: 0x7f02005e
			public const int tell = 2130837598;
			
			// aapt resource value: 0x7f02005f
			public const int Text = 2130837599;
			
			// aapt resource value: 0x7f020060
			public const int timer = 2130837600;
			
			// aapt resource value: 0x7f020061
			public const int tip_jiao = 2130837601;
			
			// aapt resource value: 0x7f020062
			public const int tip_window_border = 2130837602;
			
			// aapt resource value: 0x7f020063
			public const int to = 2130837603;
			
			// aapt resource value: 0x7f020064
			public const int to1 = 2130837604;
			
			// aapt resource value: 0x7f020065
			public const int to2 = 2130837605;
			
			// aapt resource value: 0x7f020066
			public const int u20 = 2130837606;
			
			// aapt resource value: 0x7f020067
			public const int u21 = 2130837607;
			
			// aapt resource value: 0x7f020068
			public const int ucenter_phone = 2130837608;
			
			// aapt resource value: 0x7f020069
			public const int uindex = 2130837609;
			
			// aapt resource value: 0x7f02006a
			public const int untitled = 2130837610;
			
			// aapt resource value: 0x7f02006b
			public const int User = 2130837611;
			
			// aapt resource value: 0x7f02006c
			public const int user_select = 2130837612;
			
			// aapt resource value: 0x7f02006d
			public const int Voice = 2130837613;
			
			// aapt resource value: 0x7f02006e
			public const int weixin = 2130837614;
			
			// aapt resource value: 0x7f02006f
			public const int white_d_border = 2130837615;
			
			// aapt resource value: 0x7f020070
			public const int white_dow = 2130837616;
			
			// aapt resource value: 0x7f020071
			public const int white_to = 2130837617;
			
			// aapt resource value: 0x7f020072
			public const int xiao_P = 2130837618;
			
			// aapt resource value: 0x7f020073
			public const int xiaodian = 2130837619;
			
			// aapt resource value: 0x7f020074
			public const int yellow = 2130837620;
			
			// aapt resource value: 0x7f020075
			public const int yuan_blue = 2130837621;
			
			// aapt resource value: 0x7f020076
			public const int yuan_gray = 2130837622;
			
			// aapt resource value: 0x7f020077
			public const int yuan_green = 2130837623;
			
			// aapt resource value: 0x7f020078
			public const int yuan_orange = 2130837624;
			
			// aapt resource value: 0x7f020079
			public const int yuan_purple = 2130837625;
			
			// aapt resource value: 0x7f02007a
			public const int yuan_red = 2130837626;
			
			// aapt resource value: 0x7f02007b
			public const int yuan_white = 2130837627;
			
			// aapt resource value: 0x7f02007c
			public const int yuyue = 2130837628;
			
			// aapt resource value: 0x7f02007d
			public const int yuyue_location = 2130837629;
			
			// aapt resource value: 0x7f02007e
			public const int yuyue_time = 2130837630;
			
			// aapt resource value: 0x7f02007f
			public const int YuYueSelector = 2130837631;
			
			// aapt resource value: 0x7f020080
			public const int yy = 2130837632;
			
			// aapt resource value: 0x7f020081
			public const int zhanghu_wenhao = 2130837633;
			
			// aapt resource value: 0x7f020082
			public const int zhifubao = 2130837634;
			
			// aapt resource value: 0x7f020083
			public const int zhxx = 2130837635;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public partial class Id
		{
			
			// aapt resource value: 0x7f07002f
			public const int FlyOutHeader = 2131165231;
			
			// aapt resource value: 0x7f070005
			public const int btnAddCarNext = 2131165189;
			
			// aapt resource value: 0x7f070022
			public const int btnCarDel = 2131165218;
			
			// aapt resource value: 0x7f070019
			public const int btnChange = 2131165209;
			
			// aapt resource value: 0x7f070011
			public const int btnDatePicker = 2131165201;
			
			// aapt resource value: 0x7f070030
			public const int btnLeft = 2131165232;
			
			// aapt resource value: 0x7f070065
			public const int btnLoginKaishi = 2131165285;
			
			// aapt resource value: 0x7f070017
			public const int btnOther = 2131165207;
			
			// aapt resource value: 0x7f070032
			public const int btnRight = 2131165234;
			
			// aapt resource value: 0x7f070083
			public const int btnSearch = 2131165315;
			
			// aapt resource value: 0x7f070007
			public const int btn_Car_PaiShe = 2131165191;
			
			// aapt resource value: 0x7f070008
			public const int btn_addCar = 2131165192;
			
			// aapt resource value: 0x7f070024
			public const int btn_chane_yangzheng = 2131165220;
			
			// aapt resource value: 0x7f070026
			public const int btn_changephone = 2131165222;
			
			// aapt resource value: 0x7f07005b
			public const int btn_del_car = 2131165275;
			
			// aapt resource value: 0x7f0700c8
			public const int btn_jiben_changePhone = 2131165384;
			
			// aapt resource value: 0x7f0700c6
			public const int btn_jiben_update = 2131165382;
			
			// aapt resource value: 0x7f070074
			public const int btn_od_Pay = 2131165300;
			
			// aapt resource value: 0x7f070070
			public const int btn_od_canel = 2131165296;
			
			// aapt resource value: 0x7f070078
			public const int btn_od_daohang = 2131165304;
			
			// aapt resource value: 0x7f07007f
			public const int btn_od_finish = 2131165311;
			
			// aapt resource value: 0x7f070080
			public const int btn_od_weiyue = 2131165312;
			
			// aapt resource value: 0x7f07009c
			public const int btn_park_call = 2131165340;
			
			// aapt resource value: 0x7f07009d
			public const int btn_park_canel = 2131165341;
			
			// aapt resource value: 0x7f07009b
			public const int btn_park_this = 2131165339;
			
			// aapt resource value: 0x7f070098
			public const int btn_parkinfo_carchange = 2131165336;
			
			// aapt resource value: 0x7f0700ae
			public const int btn_tixian = 2131165358;
			
			// aapt resource value: 0x7f0700b7
			public const int btn_tousu = 2131165367;
			
			// aapt resource value: 0x7f0700d6
			public const int btn_zh_chongzhi = 2131165398;
			
			// aapt resource value: 0x7f0700d1
			public const int btn_zh_tixian = 2131165393;
			
			// aapt resource value: 0x7f070061
			public const int btnloginYanzheng = 2131165281;
			
			// aapt resource value: 0x7f07002c
			public const int btnpayinfo = 2131165228;
			
			// aapt resource value: 0x7f070068
			public const int btntuijian = 2131165288;
			
			// aapt resource value: 0x7f070004
			public const int chkDefaultCar = 2131165188;
			
			// aapt resource value: 0x7f07002d
			public const int daohangMap = 2131165229;
			
			// aapt resource value: 0x7f070037
			public const int diand1 = 2131165239;
			
			// aapt resource value: 0x7f070038
			public const int diand2 = 2131165240;
			
			// aapt resource value: 0x7f070039
			public const int diand3 = 2131165241;
			
			// aapt resource value: 0x7f07003a
			public const int diand4 = 2131165242;
			
			// aapt resource value: 0x7f07003b
			public const int diand5 = 2131165243;
			
			// aapt resource value: 0x7f07002e
			public const int frame = 2131165230;
			
			// aapt resource value: 0x7f0700bf
			public const int imageMessage = 2131165375;
			
			// aapt resource value: 0x7f070067
			public const int imgShow = 2131165287;
			
			// aapt resource value: 0x7f070006
			public const int img_Car = 2131165190;
			
			// aapt resource value: 0x7f070054
			public const int img_Orderlist_Call = 2131165268;
			
			// aapt resource value: 0x7f070041
			public const int img_message_listview = 2131165249;
			
			// aapt resource value: 0x7f070036
			public const int jishi_time = 2131165238;
			
			// aapt resource value: 0x7f07005c
			public const int linearLayout1 = 2131165276;
			
			// aapt resource value: 0x7f07005f
			public const int linearLayout3 = 2131165279;
			
			// aapt resource value: 0x7f070062
			public const int linearLayout4 = 2131165282;
			
			// aapt resource value: 0x7f070064
			public const int linearLayout5 = 2131165284;
			
			// aapt resource value: 0x7f070084
			public const int lvAddress = 2131165316;
			
			// aapt resource value: 0x7f070088
			public const int lvCity = 2131165320;
			
			// aapt resource value: 0x7f07006d
			public const int lvMessage = 2131165293;
			
			// aapt resource value: 0x7f070087
			public const int lvProvince = 2131165319;
			
			// aapt resource value: 0x7f070034
			public const int lv_hotAdd_list = 2131165236;
			
			// aapt resource value: 0x7f070085
			public const int lvhotAddress = 2131165317;
			
			// aapt resource value: 0x7f0700a3
			public const int map_userimage = 2131165347;
			
			// aapt resource value: 0x7f070089
			public const int map_userlevel = 2131165321;
			
			// aapt resource value: 0x7f07002b
			public const int pay_check_weixin = 2131165227;
			
			// aapt resource value: 0x7f070029
			public const int pay_check_zhifubao = 2131165225;
			
			// aapt resource value: 0x7f0700c3
			public const int radio_jiben = 2131165379;
			
			// aapt resource value: 0x7f0700c4
			public const int radio_jiben_nan = 2131165380;
			
			// aapt resource value: 0x7f0700c5
			public const int radio_jiben_nv = 2131165381;
			
			// aapt resource value: 0x7f07000c
			public const int spinDay = 2131165196;
			
			// aapt resource value: 0x7f07003c
			public const int spinFanWei = 2131165244;
			
			// aapt resource value: 0x7f0700aa
			public const int spinType = 2131165354;
			
			// aapt resource value: 0x7f07008e
			public const int tb_park_time = 2131165326;
			
			// aapt resource value: 0x7f07005e
			public const int textView1 = 2131165278;
			
			// aapt resource value: 0x7f070096
			public const int tr_arrivetime = 2131165334;
			
			// aapt resource value: 0x7f070015
			public const int txtAddress = 2131165205;
			
			// aapt resource value: 0x7f070013
			public const int txtAmount = 2131165203;
			
			// aapt resource value: 0x7f07001c
			public const int txtBrand = 2131165212;
			
			// aapt resource value: 0x7f070031
			public const int txtCaption = 2131165233;
			
			// aapt resource value: 0x7f070021
			public const int txtCarsAdd = 2131165217;
			
			// aapt resource value: 0x7f07001b
			public const int txtColor = 2131165211;
			
			// aapt resource value: 0x7f07001d
			public const int txtContacts = 2131165213;
			
			// aapt resource value: 0x7f070048
			public const int txtCreateDate = 2131165256;
			
			// aapt resource value: 0x7f07001f
			public const int txtDate = 2131165215;
			
			// aapt resource value: 0x7f07008a
			public const int txtJYCount = 2131165322;
			
			// aapt resource value: 0x7f070082
			public const int txtKeyword = 2131165314;
			
			// aapt resource value: 0x7f070000
			public const int txtLinkPerson = 2131165184;
			
			// aapt resource value: 0x7f070063
			public const int txtLoginCode = 2131165283;
			
			// aapt resource value: 0x7f07001e
			public const int txtMobile = 2131165214;
			
			// aapt resource value: 0x7f070086
			public const int txtName = 2131165318;
			
			// aapt resource value: 0x7f07004d
			public const int txtOrderlistCreateDate = 2131165261;
			
			// aapt resource value: 0x7f07004e
			public const int txtOrderlistNo = 2131165262;
			
			// aapt resource value: 0x7f07003d
			public const int txtOtherAdd = 2131165245;
			
			// aapt resource value: 0x7f070018
			public const int txtParking = 2131165208;
			
			// aapt resource value: 0x7f07001a
			public const int txtPlate = 2131165210;
			
			// aapt resource value: 0x7f070014
			public const int txtPrice = 2131165204;
			
			// aapt resource value: 0x7f07003e
			public const int txtSelected = 2131165246;
			
			// aapt resource value: 0x7f070012
			public const int txtTime = 2131165202;
			
			// aapt resource value: 0x7f0700a4
			public const int txtTip = 2131165348;
			
			// aapt resource value: 0x7f07003f
			public const int txtTitle = 2131165247;
			
			// aapt resource value: 0x7f070016
			public const int txtTransferPrice = 2131165206;
			
			// aapt resource value: 0x7f07004c
			public const int txtType = 2131165260;
			
			// aapt resource value: 0x7f07008b
			public const int txtWYCount = 2131165323;
			
			// aapt resource value: 0x7f07000e
			public const int txt_Houre = 2131165198;
			
			// aapt resource value: 0x7f070010
			public const int txt_Min = 2131165200;
			
			// aapt resource value: 0x7f07000a
			public const int txt_Month = 2131165194;
			
			// aapt resource value: 0x7f07004f
			public const int txt_Orderlist_Address = 2131165263;
			
			// aapt resource value: 0x7f070055
			public const int txt_Orderlist_Type = 2131165269;
			
			// aapt resource value: 0x7f070052
			public const int txt_Orderlist_linkperson = 2131165266;
			
			// aapt resource value: 0x7f070053
			public const int txt_Orderlist_phone = 2131165267;
			
			// aapt resource value: 0x7f070009
			public const int txt_Year = 2131165193;
			
			// aapt resource value: 0x7f070025
			public const int txt_change_code = 2131165221;
			
			// aapt resource value: 0x7f070023
			public const int txt_change_phone = 2131165219;
			
			// aapt resource value: 0x7f070027
			public const int txt_chongzhi_money = 2131165223;
			
			// aapt resource value: 0x7f070094
			public const int txt_deporcar = 2131165332;
			
			// aapt resource value: 0x7f070040
			public const int txt_hot_Add = 2131165248;
			
			// aapt resource value: 0x7f070033
			public const int txt_hot_myloc = 2131165235;
			
			// aapt resource value: 0x7f0700c7
			public const int txt_jiben_phone = 2131165383;
			
			// aapt resource value: 0x7f0700a6
			public const int txt_li = 2131165350;
			
			// aapt resource value: 0x7f07005a
			public const int txt_list_carinfo = 2131165274;
			
			// aapt resource value: 0x7f07006b
			public const int txt_mess_addtime = 2131165291;
			
			// aapt resource value: 0x7f07006c
			public const int txt_mess_body = 2131165292;
			
			// aapt resource value: 0x7f07006a
			public const int txt_mess_from = 2131165290;
			
			// aapt resource value: 0x7f070042
			public const int txt_message = 2131165250;
			
			// aapt resource value: 0x7f070043
			public const int txt_message_state = 2131165251;
			
			// aapt resource value: 0x7f070046
			public const int txt_ml_money = 2131165254;
			
			// aapt resource value: 0x7f070045
			public const int txt_ml_orderno = 2131165253;
			
			// aapt resource value: 0x7f070047
			public const int txt_ml_time = 2131165255;
			
			// aapt resource value: 0x7f070044
			public const int txt_ml_type = 2131165252;
			
			// aapt resource value: 0x7f07007e
			public const int txt_od_adddetail = 2131165310;
			
			// aapt resource value: 0x7f070079
			public const int txt_od_address = 2131165305;
			
			// aapt resource value: 0x7f070072
			public const int txt_od_addtime = 2131165298;
			
			// aapt resource value: 0x7f07007c
			public const int txt_od_carinfo = 2131165308;
			
			// aapt resource value: 0x7f07007d
			public const int txt_od_leavetime = 2131165309;
			
			// aapt resource value: 0x7f070081
			public const int txt_od_maicar = 2131165313;
			
			// aapt resource value: 0x7f070075
			public const int txt_od_maiperson = 2131165301;
			
			// aapt resource value: 0x7f070077
			public const int txt_od_maiphone = 2131165303;
			
			// aapt resource value: 0x7f070071
			public const int txt_od_orderno = 2131165297;
			
			// aapt resource value: 0x7f07007b
			public const int txt_od_parkingprice = 2131165307;
			
			// aapt resource value: 0x7f070073
			public const int txt_od_paystate = 2131165299;
			
			// aapt resource value: 0x7f07007a
			public const int txt_od_price = 2131165306;
			
			// aapt resource value: 0x7f07006f
			public const int txt_od_state = 2131165295;
			
			// aapt resource value: 0x7f07006e
			public const int txt_od_type = 2131165294;
			
			// aapt resource value: 0x7f070058
			public const int txt_orderhis_address = 2131165272;
			
			// aapt resource value: 0x7f070056
			public const int txt_orderhis_addtime = 2131165270;
			
			// aapt resource value: 0x7f070059
			public const int txt_orderhis_state = 2131165273;
			
			// aapt resource value: 0x7f070057
			public const int txt_orderhis_type = 2131165271;
			
			// aapt resource value: 0x7f070050
			public const int txt_orderlist_price = 2131165264;
			
			// aapt resource value: 0x7f070051
			public const int txt_orderlist_pushMoney = 2131165265;
			
			// aapt resource value: 0x7f07008c
			public const int txt_park_LinkPerson = 2131165324;
			
			// aapt resource value: 0x7f07008d
			public const int txt_park_Phone = 2131165325;
			
			// aapt resource value: 0x7f070090
			public const int txt_park_add = 2131165328;
			
			// aapt resource value: 0x7f070091
			public const int txt_park_addDetail = 2131165329;
			
			// aapt resource value: 0x7f070095
			public const int txt_park_car = 2131165333;
			
			// aapt resource value: 0x7f070093
			public const int txt_park_parkprice = 2131165331;
			
			// aapt resource value: 0x7f070092
			public const int txt_park_price = 2131165330;
			
			// aapt resource value: 0x7f07008f
			public const int txt_park_time = 2131165327;
			
			// aapt resource value: 0x7f070097
			public const int txt_park_yujitime = 2131165335;
			
			// aapt resource value: 0x7f070099
			public const int txt_parkinfo_carno = 2131165337;
			
			// aapt resource value: 0x7f07009a
			public const int txt_parkinfo_link = 2131165338;
			
			// aapt resource value: 0x7f07004a
			public const int txt_parklist_parkprice = 2131165258;
			
			// aapt resource value: 0x7f070049
			public const int txt_parklist_price = 2131165257;
			
			// aapt resource value: 0x7f07009e
			public const int txt_pay_Location = 2131165342;
			
			// aapt resource value: 0x7f0700a2
			public const int txt_pay_balance = 2131165346;
			
			// aapt resource value: 0x7f0700a1
			public const int txt_pay_money = 2131165345;
			
			// aapt resource value: 0x7f07009f
			public const int txt_pay_ordermoney = 2131165343;
			
			// aapt resource value: 0x7f0700a0
			public const int txt_pay_pushMoney = 2131165344;
			
			// aapt resource value: 0x7f0700a7
			public const int txt_tip_leavetime = 2131165351;
			
			// aapt resource value: 0x7f0700a5
			public const int txt_tip_parking_price = 2131165349;
			
			// aapt resource value: 0x7f0700a9
			public const int txt_tip_price = 2131165353;
			
			// aapt resource value: 0x7f0700a8
			public const int txt_tip_type = 2131165352;
			
			// aapt resource value: 0x7f0700ad
			public const int txt_tixian_money = 2131165357;
			
			// aapt resource value: 0x7f0700ac
			public const int txt_tixian_name = 2131165356;
			
			// aapt resource value: 0x7f0700ab
			public const int txt_tixian_no = 2131165355;
			
			// aapt resource value: 0x7f0700b1
			public const int txt_tousu_address = 2131165361;
			
			// aapt resource value: 0x7f0700b0
			public const int txt_tousu_maiphone = 2131165360;
			
			// aapt resource value: 0x7f0700b2
			public const int txt_tousu_note = 2131165362;
			
			// aapt resource value: 0x7f0700af
			public const int txt_tousu_orderno = 2131165359;
			
			// aapt resource value: 0x7f0700b6
			public const int txt_tousu_result = 2131165366;
			
			// aapt resource value: 0x7f0700b4
			public const int txt_tousu_state = 2131165364;
			
			// aapt resource value: 0x7f0700b5
			public const int txt_tousu_time = 2131165365;
			
			// aapt resource value: 0x7f0700c2
			public const int txt_user_jiben_Name = 2131165378;
			
			// aapt resource value: 0x7f0700d0
			public const int txt_zh_balance = 2131165392;
			
			// aapt resource value: 0x7f0700cf
			public const int txt_zh_point = 2131165391;
			
			// aapt resource value: 0x7f0700d3
			public const int txt_zh_redpack = 2131165395;
			
			// aapt resource value: 0x7f0700d5
			public const int txt_zh_tuijian = 2131165397;
			
			// aapt resource value: 0x7f0700cc
			public const int txt_zh_xinyu = 2131165388;
			
			// aapt resource value: 0x7f0700cd
			public const int txt_zh_xinyutishi = 2131165389;
			
			// aapt resource value: 0x7f070003
			public const int txtcarColor = 2131165187;
			
			// aapt resource value: 0x7f070001
			public const int txtcarno = 2131165185;
			
			// aapt resource value: 0x7f070002
			public const int txtcartype = 2131165186;
			
			// aapt resource value: 0x7f070060
			public const int txtloginphone = 2131165280;
			
			// aapt resource value: 0x7f070069
			public const int txtmess_title = 2131165289;
			
			// aapt resource value: 0x7f07004b
			public const int txtparkstate = 2131165259;
			
			// aapt resource value: 0x7f070066
			public const int txttuijianphone = 2131165286;
			
			// aapt resource value: 0x7f0700c1
			public const int u_exit = 2131165377;
			
			// aapt resource value: 0x7f0700bd
			public const int u_fabu = 2131165373;
			
			// aapt resource value: 0x7f0700b8
			public const int u_index = 2131165368;
			
			// aapt resource value: 0x7f0700b9
			public const int u_jiben = 2131165369;
			
			// aapt resource value: 0x7f0700c0
			public const int u_kefu = 2131165376;
			
			// aapt resource value: 0x7f0700be
			public const int u_message = 2131165374;
			
			// aapt resource value: 0x7f0700bb
			public const int u_order = 2131165371;
			
			// aapt resource value: 0x7f0700bc
			public const int u_park = 2131165372;
			
			// aapt resource value: 0x7f0700ba
			public const int u_zhanghu = 2131165370;
			
			// aapt resource value: 0x7f0700c9
			public const int ujiben_car = 2131165385;
			
			// aapt resource value: 0x7f0700ca
			public const int ujiben_park = 2131165386;
			
			// aapt resource value: 0x7f070020
			public const int usercenterback = 2131165216;
			
			// aapt resource value: 0x7f0700ce
			public const int uzh_balacne = 2131165390;
			
			// aapt resource value: 0x7f0700d2
			public const int uzh_redback = 2131165394;
			
			// aapt resource value: 0x7f0700d4
			public const int uzh_tuijian = 2131165396;
			
			// aapt resource value: 0x7f0700cb
			public const int uzh_xinyu = 2131165387;
			
			// aapt resource value: 0x7f07000b
			public const int view_day = 2131165195;
			
			// aapt resource value: 0x7f07000d
			public const int view_hours = 2131165197;
			
			// aapt resource value: 0x7f07000f
			public const int view_min = 2131165199;
			
			// aapt resource value: 0x7f07002a
			public const int view_pay_weixin = 2131165226;
			
			// aapt resource value: 0x7f070028
			public const int view_pay_zhifubao = 2131165224;
			
			// aapt resource value: 0x7f070076
			public const int view_tell = 2131165302;
			
			// aapt resource value: 0x7f0700b3
			public const int view_tousu_result = 2131165363;
			
			// aapt resource value: 0x7f07005d
			public const int viewloginback = 2131165277;
			
			// aapt resource value: 0x7f070035
			public const int yuyuemap = 2131165237;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public partial class Layout
		{
			
			// aapt resource value: 0x7f030000
			public const int addcar = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int AddCarConfirm = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int AddPark = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int AddParkConfirm = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int carlist = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int change_Phone = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int chongzhi = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int daohang = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int Frame = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int FrameTab = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int Header = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int HotAddRess = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int JishiCheweiList = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int ListView_Car = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int ListView_City = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int ListView_FailurePark = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int ListView_HotAdd = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int ListView_Message = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int ListView_MoneyLog = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int ListView_MyParking = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int ListView_Order = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int ListView_orderhisotry = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int ListView_UserCenter_Car = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int Loading = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int loadingpage = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int Login = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int LoginTuijian = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int messageInfo = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int messageList = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int orderdetail = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int orderdetail_park = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int OtherAddress = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int OtherAddressItem = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int OtherCity = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int Park = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int parkInfo = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int pay = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int Spinner_Text = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int Spinner_View_FanWei = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int TipInfoWindow = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int tixian = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int tousu = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int UserCenter = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int UserInfo_JiBen = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int UserZhangHu = 2130903084;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class Style
		{
			
			// aapt resource value: 0x7f050002
			public const int LoadingDialog = 2131034114;
			
			// aapt resource value: 0x7f050000
			public const int Theme_Splash = 2131034112;
			
			// aapt resource value: 0x7f050001
			public const int huifont = 2131034113;
			
			// aapt resource value: 0x7f050003
			public const int spinner_style = 2131034115;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
	}
}
#pragma warning restore 1591
