using UnityEngine;

/// <summary>
/// Every member is a compile-time const, so its value is copied into each assembly that reads it;
/// after changing a value, rebuild every such assembly or it keeps the old one. Channel ids are
/// plain ints rather than an enum, so the compiler does not stop an unlisted number from being
/// passed where an id is expected. Ids fall into two blocks: a single-step run from 1001 to 1091,
/// then 1200, 1201, 1210, 1211, 1220 and 1221, paired and stepping by ten. Each value appears
/// exactly once; keep new ids distinct from all existing ones.
/// </summary>
public class UnionSDKConstants
{
	/**
    * Java通用事件接口
    */
    public const string INIT = "INIT";
    /// <summary>
    /// Each event value repeats its constant's name character for character, for example LOGIN
    /// holds "LOGIN". Keep that pattern when adding an event so the text and the identifier stay
    /// interchangeable. C# string equality is ordinal and case-sensitive by default, so "login"
    /// would not equal LOGIN.
    /// </summary>
    public const string LOGIN = "LOGIN";
    public const string PAUSE = "PAUSE";
    public const string RESUME = "RESUME";
    public const string LOGOUT = "LOGOUT";
    public const string REGISTER = "REGISTER";
    public const string PAYMENT = "PAYMENT";
    public const string SHOW_FLOAT_BUTTON = "SHOW_FLOAT_BUTTON";
    public const string CLOSE_FLOAT_BUTTON = "CLOSE_FLOAT_BUTTON";
    public const string SHOW_USER_CENTER = "SHOW_USER_CENTER";
    public const string SHOW_APP_BBS = "SHOW_APP_BBS";
    public const string SWITCH_ACCOUNT = "SWITCH_ACCOUNT";
    public const string REAL_NAME_REGISTER = "REAL_NAME_REGISTER";
    public const string ANTI_ADDICTION = "ANTI_ADDICTION";
    public const string REPORT_ROLE_INFO = "REPORT_ROLE_INFO";
    public const string DESTORY = "DESTORY";
    public const string EXIT = "EXIT";


    /**
     * PLATFORMid 360-1001
     */
    public const int PL_CHID_360 = 1001;

    /**
     * PLATFORMid 91-1002
     */
    public const int PL_CHID_91 = 1002;

    /**
     * PLATFORMid 小米-1003
     */
    public const int PL_CHID_XIAOMI = 1003;
		/**
     * PLATFORMid 机锋--1004
     */
    public const int PL_CHID_GFAN = 1004;
    /**
     * PLATFORMid 多酷-1005
     */
    public const int PL_CHID_DUOKU = 1005;
    /**
     * PLATFORMid 当乐-1006
     */
    public const int PL_CHID_DANGLE = 1006;
    /**
     * PLATFORMid 豌豆荚-1007
     */
    public const int PL_CHID_WANDOUJIA = 1007;
    /**
     * PLATFORMid UCsdk-1008
     */
    public const int PL_CHID_UC = 1008;
    /**
     * PLATFORMid 华为-1009
     */
    public const int PL_CHID_HUAWEI = 1009;
    /**
     * PLATFORMid QQ-1010
     */
    public const int PL_CHID_QQ = 1010;

		/**
     * PLATFORMid YIYONGHUI 1011
     */
		public const int PL_CHID_YIYONGHUI = 1011;
    /**
     * PLATFORMid 中兴-1012
     */
    public const int PL_CHID_ZTE = 1012;
    /**
     * PLATFORMid 37N多-1013
     */
    public const int PL_CHID_NDUO = 1013;
    /**
     * PLATFORMid 安智-1014
     */
    public const int PL_CHID_ANZHI = 1014;
		/**
     * PLATFORMid 应用汇-1015
     */
    public const int PL_CHID_YINGYONGHUI =1015;
    /**
     * PLATFORMid 优易-1016
     */
    public const int PL_CHID_YOUYI = 1016;
    /**
     * PLATFORMid 木蚂蚁-1017
     */
    public const int PL_CHID_MUMAYI = 1017;

		/**
     * PLATFORMid 联想-1018
     */
    public const int PL_CHID_LENOVO = 1018;
    /**
     * PLATFORMid NEARME-1019
     */
    public const int PL_CHID_NEARME = 1019;
		/**
     * PLATFORMid 37wan sdk -1020
     */
    public const int PL_CHID_37WAN = 1020;
		/**
     * PLATFORMid 4399 sdk -1021
     */
    public const int PL_CHID_4399 = 1021;
		/**
     * PLATFORMid 网易游戏-1022
     */
    public const int PL_CHID_WYX = 1022;
		/**
     * PLATFORMid  百度  -2023
     */
    public const int PL_CHID_BAIDUYUN = 2023;
    /**
     * PLATFORMid  MPK  -1024
     */
    public const int PL_CHID_MPK = 1024;

    /**
     * PLATFORMid 鸭鸭玩
     */
    public const int PL_CHID_YAYAWAN = 1025;
    /// <summary>
    /// The ids from here to 1034 rise by one per line and have no doc comments; the documented run
    /// resumes at 1035. Within 1001 to 1091, the value 1023 is not used by any constant, because
    /// the entry after 1022 is documented and set as 2023, outside the run. A new id in this range
    /// must not reuse any value listed here.
    /// </summary>
    public const int PL_CHID_TAOBAO = 1026;
    public const int PL_CHID_FEILIU = 1027;
    public const int PL_CHID_LIQU = 1028;
    public const int PL_CHID_51VAPP = 1029;
    public const int PL_CHID_FENGKU = 1030;
    public const int PL_CHID_SHIZIMAO = 1031;
    public const int PL_CHID_YIYOU = 1032;
		public const int PL_CHID_OPEAR = 1033;
		public const int PL_CHID_WANPUSHIJI = 1034;
		/**
     * PLATFORMid  网易棒棒堂 1035
     */
    public const int PL_CHID_NETEASE = 1035;
    /// <summary>
    /// 1036 closes the gap between the 1035 and 1037 entries, so the run stays continuous through
    /// 1091.
    /// </summary>
    public const int PL_CHID_SONY = 1036;
    /**
     * PLATFORMid  酷派 1037
     */
    public const int PL_CHID_COOLPAD = 1037;
    /**
     * PLATFORMid  VIVO 1038
     */
    public const int PL_CHID_VIVO = 1038;

    /**
     * PLATFORMid  IAPPPAY 1039
     */
    public const int PL_CHID_IAPPPAY = 1039;
    /**
     * PLATFORMid  UUC 1040
     */
    public const int PL_CHID_UUC = 1040;
    /**
     * PLATFORMid  木蜘蛛 1041
     */
    public const int PL_CHID_MUZHIWAN = 1041;
    /**
     * PLATFORMid  KUDONG 1042
     */
    public const int PL_CHID_KUDONG  = 1042;
    /**
     * PLATFORMid  PIPAW 1043
     */
    public const int PL_CHID_PIPAW  = 1043;
    /**
     * PLATFORMid  49APP 1044
     */
    public const int PL_CHID_49APP  = 1044;
    /**
     * PLATFORMid  DIANJIN 1045
     */
    public const int PL_CHID_DIANJIN  = 1045;
    /**
     * PLATFORMid  BAORUAN 1046
     */
    public const int PL_CHID_BAORUAN  = 1046;
    /**
     * PLATFORMid  3GMENHU 1047
     */
    public const int PL_CHID_3GMENHU  = 1047;
    /**
     * PLATFORMid  EWAN 1048
     */
    public const int PL_CHID_EWAN  = 1048;
    /**
     * PLATFORMid  GGG 1049
     */
    public const int PL_CHID_GGG  = 1049;
    /**
     * PLATFORMid  V5GAME 1050
     */
    public const int PL_CHID_V5GAME  = 1050;
    
    /**
     * PLATFORMid  178 1051
     */
    public const int PL_CHID_178  = 1051;
    
    /**
     * PLATFORMid  17173 1052
     */
    public const int PL_CHID_17173  = 1052;
    
    /**
     * PLATFORMid  265G 1053
     */
    public const int PL_CHID_265G  = 1053;
    
    /**
     * PLATFORMid  35I 1054
     */
    public const int PL_CHID_35I  = 1054;
    
    /**
     * PLATFORMid  长盟 1055
     */
    public const int PL_CHID_CHANGMENG  = 1055;
    
    /**
     * PLATFORMid  安凡 1056
     */
    public const int PL_CHID_ANFAN  = 1056;
    
    /**
     * PLATFORMid  触控 1057
     */
    public const int PL_CHID_IDIAN  = 1057;
    
    /**
     * PLATFORMid  51BUS 1058 
     */
    public const int PL_CHID_BUS  = 1058;
    /**
     * PLATFORMid  百纳 1059
     */
    public const int PL_CHID_BAINA  = 1059;
    
    /**
     * PLATFORMid  IFENG 1060
     */
    public const int PL_CHID_IFENG  = 1060;
    
    /**
     * PLATFORMid  多普达 1061
     */
    public const int PL_CHID_HTC  = 1061;
   
    /**
     * PLATFORMid  GOMO 1062
     */
    public const int PL_CHID_GOMO  = 1062;
    
    /**
     * PLATFORMid  酷我 1063
     */
    public const int PL_CHID_KUWO  = 1063;
    /**
     * PLATFORMid  IDREAMSKY 1064
     */
    public const int PL_CHID_IDREAMSKY  = 1064;
    /**
     * PLATFORMid  PPS 1065
     */
    public const int PL_CHID_PPS= 1065;
    /**
     * PLATFORMid  PPTV 1066
     */
    public const int PL_CHID_PPTV= 1066;
    /**
     * PLATFORMid  RENREN 1067
     */
    public const int PL_CHID_RENREN= 1067;
    /**
     * PLATFORMid  155 1068
     */
    public const int PL_CHID_155= 1068;
    /**
     * PLATFORMid  SAMSUNG 1069
     */
    public const int PL_CHID_SAMSUNG= 1069;
    /**
     * PLATFORMid  51MRPSDK 1070
     */
    public const int PL_CHID_51MRP= 1070;
    /**
     * PLATFORMid  SOGOU 1071
     */
    public const int PL_CHID_SOGOU= 1071;
    /**
     * PLATFORMid  SOHU 1072
     */
    public const int PL_CHID_SOHU= 1072;
    /**
     * PLATFORMid  251WAN 1073
     */
    public const int PL_CHID_251WAN= 1073;
    /**
     * PLATFORMid  POP18  1074
     */
    public const int PL_CHID_POP18= 1074;
    /**
     * PLATFORMid  WONIU 1075
     */
    public const int PL_CHID_WONIU= 1075;
    /**
     * PLATFORMid  WUKONG 1076
     */
    public const int PL_CHID_WUKONG= 1076;
    
    /**
     * PLATFORMid  XUNLEI 1077
     */
    public const int PL_CHID_XUNLEI= 1077;
    /**
     * PLATFORMid  YOULONG  1078
     */
    public const int PL_CHID_YOULONG= 1078;
    /**
     * PLATFORMid  YOUKU 1079
     */
    public const int PL_CHID_YOUKU= 1079;
    /**
     * PLATFORMid  LEYO  1080
     */
    public const int PL_CHID_LEYO= 1080;
    /**
     * PLATFORMid  ANYU 1081
     */
    public const int PL_CHID_ANYU= 1081;
    /**
     * PLATFORMid  qingtian  1082
     */
    public const int PL_CHID_QINGTIAN= 1082;
    /**
     * PLATFORMid  kuhu  1083
     */
    public const int PL_CHID_KUHU= 1083;
    /**
     * PLATFORMid  Bilibili  1084
     */
    public const int PL_CHID_BILIBILI= 1084;
    /**
     * PLATFORMid  SCloudM  1085
     */
    public const int PL_CHID_SCLOUDM= 1085;
    /**
     * PLATFORMid  TongYiDong  1086
     */
    public const int PL_CHID_TYD= 1086;
    /**
     * PLATFORMid  yxpai  1087
     */
    public const int PL_CHID_YXPAI= 1087;
    /**
     * PLATFORMid  金山游戏  1088
     */
    public const int PL_CHID_JINSHAN= 1088;
    /**
     * PLATFORMid  Flyme  1089
	 */
    public const int PL_CHID_FLYME= 1089;
    /**
     * PLATFORMid  XIABAIDU  1090
     */
    public const int PL_CHID_BAIDU= 1090;
    /**
     * PLATFORMid  XIAHEIBAN  1091
     */
    public const int PL_CHID_XHB= 1091;
    
    /**
     * PLATFORMid 移动 1200
     */
    public const int PL_CHID_CMMARKET = 1200;
    
    /**
     * PLATFORMid 移动 1201
     */
    public const int PL_CHID_CMGAME = 1201;
    
    /**
     * PLATFORMid  1210
     */
    public const int PL_CHID_CTSTORE = 1210;
    
    /**
     * PLATFORMid  1211
     */
    public const int PL_CHID_CTGAME = 1211;
    
    /**
     * PLATFORMid  1220
     */
    public const int PL_CHID_CUSTORE = 1220;
    
    /**
     * PLATFORMid  1221
     */
    public const int PL_CHID_CUGAME = 1221;
}
