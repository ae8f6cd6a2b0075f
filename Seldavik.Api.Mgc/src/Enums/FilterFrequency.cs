using Seldavik.Api.Utils.Attributes;

namespace Seldavik.Api.Mgc.Enums
{
	/// <summary>
	/// E_FILTER_FREQUENCY (5126)
	/// 
	/// / Filter frequency settings are dependent on the sample rate, see Hz specifications
	/// </summary>
	[AdditionalValueType(typeof(decimal))]
	internal enum FilterFrequency
	{
		/// <summary>
		/// 901
		/// </summary>
		[AdditionalValue("0.010")]
		Hz0_01 = 901,

		/// <summary>
		/// 902
		/// </summary>
		[AdditionalValue("0.012")]
		Hz0_012 = 902,

		/// <summary>
		/// 903
		/// </summary>
		[AdditionalValue("0.015")]
		Hz0_015 = 903,

		/// <summary>
		/// 904
		/// </summary>
		[AdditionalValue("0.02")]
		Hz0_02 = 904,

        /// <summary>
        /// 905
        /// </summary>
        [AdditionalValue("0.025")]
        Hz0_025 = 905,

        /// <summary>
        /// 906
        /// </summary>
        [AdditionalValue("0.030")]
		Hz0_03 = 906,

        /// <summary>
        /// 907
        /// </summary>
        [AdditionalValue("0.040")]
		Hz0_04 = 907,

        /// <summary>
        /// 908
        /// </summary>
        [AdditionalValue("0.050")]
		Hz0_05 = 908,

        /// <summary>
        /// 909
        /// </summary>
        [AdditionalValue("0.060")]
		Hz0_06 = 909,

		/// <summary>
		/// 910
		/// </summary>
		[AdditionalValue("0.070")]
		Hz0_07 = 910,

        /// <summary>
        /// 911
        /// </summary>
        [AdditionalValue("0.075")]
		Hz0_075 = 911,

        /// <summary>
        /// 912
        /// </summary>
        [AdditionalValue("0.080")]
		Hz0_08 = 912,

        /// <summary>
        /// 913
        /// </summary>
        [AdditionalValue("0.090")]
		Hz0_09 = 913,

        /// <summary>
        /// 914
        /// </summary>
        [AdditionalValue("0.100")]
		Hz0_1 = 914,

        /// <summary>
        /// 915
        /// </summary>
        [AdditionalValue("0.120")]
		Hz0_12 = 915,

        /// <summary>
        /// 916
        /// </summary>
        [AdditionalValue("0.150")]
		Hz0_15 = 916,

        /// <summary>
        /// 917
        /// </summary>
        [AdditionalValue("0.200")]
		Hz0_2 = 917,

        /// <summary>
        /// 918
        /// </summary>
        [AdditionalValue("0.250")]
		Hz0_25 = 918,

		/// <summary>
		/// 919
		/// </summary>
		[AdditionalValue("0.300")]
		Hz0_3 = 919,

        /// <summary>
        /// 920
        /// </summary>
        [AdditionalValue("0.400")]
		Hz0_4 = 920,

		/// <summary>
		/// 921
		/// </summary>
		[AdditionalValue("0.500")]
		Hz0_5 = 921,

        /// <summary>
        /// 922
        /// </summary>
        [AdditionalValue("0.600")]
		Hz0_6 = 922,

		/// <summary>
		/// 923
		/// </summary>
		[AdditionalValue("0.700")]
		Hz0_7 = 923,

        /// <summary>
        /// 924
        /// </summary>
        [AdditionalValue("0.750")]
		Hz0_75 = 924,

		[AdditionalValue("0.800")]
		Hz0_80 = 925,

        /// <summary>
        /// 926
        /// </summary>
        [AdditionalValue("0.900")]
		Hz0_90 = 926,

		/// <summary>
		/// 927
		/// </summary>
		[AdditionalValue("1.0")]
		Hz1_0 = 927,

		/// <summary>
		/// 928
		/// </summary>
		[AdditionalValue("1.2")]
		Hz1_2 = 928,

        /// <summary>
        /// 929
        /// </summary>
        [AdditionalValue("1.25")]
		Hz1_25 = 929,

        /// <summary>
        /// 930
        /// </summary>
        [AdditionalValue("1.5")]
		Hz1_5 = 930,

		/// <summary>
		/// 931
		/// </summary>
		[AdditionalValue("2.0")]
		Hz2_0 = 931,

        /// <summary>
        /// 932
        /// </summary>
        [AdditionalValue("2.5")]
		Hz2_5 = 932,

		/// <summary>
		/// 933
		/// </summary>
		[AdditionalValue("3.0")]
		Hz3_0 = 933,

		/// <summary>
		/// 934
		/// </summary>
		[AdditionalValue("4.0")]
		Hz4_0 = 934,

		/// <summary>
		/// 935
		/// </summary>
		[AdditionalValue("5.0")]
		Hz5_0 = 935,

		/// <summary>
		/// 936
		/// </summary>
		[AdditionalValue("6.0")]
		Hz6_0 = 936,

		/// <summary>
		/// 937
		/// </summary>
		[AdditionalValue("7.0")]
		Hz7_0 = 937,

        /// <summary>
        /// 938
        /// </summary>
        [AdditionalValue("7.5")]
		Hz7_5 = 938,

		/// <summary>
		/// 939
		/// </summary>
		[AdditionalValue("8.0")]
		Hz8_0 = 939,

		/// <summary>
		/// 940
		/// </summary>
		[AdditionalValue("9.0")]
		Hz9_0 = 940,

		/// <summary>
		/// 941
		/// </summary>
		[AdditionalValue("10.0")]
		Hz10 = 941,

		/// <summary>
		/// 942
		/// </summary>
		[AdditionalValue("12.0")]
		Hz12 = 942,

		/// <summary>
		/// 943
		/// </summary>
		[AdditionalValue("15.0")]
		Hz15 = 943,

        /// <summary>
        /// 944
        /// </summary>
        [AdditionalValue("17.5")]
        Hz17_50 = 944,

		/// <summary>
		/// 945
		/// </summary>
		[AdditionalValue("20.0")]
		Hz20_0 = 945,

		/// <summary>
		/// 946
		/// </summary>
		[AdditionalValue("25.0")]
		Hz25_0 = 946,

		/// <summary>
		/// 947
		/// </summary>
		[AdditionalValue("30.0")]
		Hz30_0 = 947,

		/// <summary>
		/// 948
		/// </summary>
		[AdditionalValue("40.0")]
		Hz40_0 = 948,

		/// <summary>
		/// 949
		/// </summary>
		[AdditionalValue("50.0")]
		Hz50_0 = 949,

		/// <summary>
		/// 950
		/// </summary>
		[AdditionalValue("60.0")]
		Hz60_0 = 950,

		/// <summary>
		/// 951
		/// </summary>
		[AdditionalValue("70.0")]
		Hz70_0 = 951,

		/// <summary>
		/// 952
		/// </summary>
		[AdditionalValue("75.0")]
		Hz75_0 = 952,

		/// <summary>
		/// 953
		/// </summary>
		[AdditionalValue("80.0")]
		Hz80_0 = 953,

		/// <summary>
		/// 954
		/// </summary>
		[AdditionalValue("90.0")]
		Hz90_0 = 954,

		/// <summary>
		/// 955
		/// </summary>
		[AdditionalValue("100.0")]
		Hz100 = 955,

		/// <summary>
		/// 956
		/// </summary>
		[AdditionalValue("120.0")]
		Hz120 = 956,

		/// <summary>
		/// 957
		/// </summary>
		[AdditionalValue("150.0")]
		Hz150 = 957,

		/// <summary>
		/// 958
		/// </summary>
		[AdditionalValue("200.0")]
		Hz200 = 958,

		/// <summary>
		/// 959
		/// </summary>
		[AdditionalValue("250.0")]
		Hz250 = 959,

		/// <summary>
		/// 960
		/// </summary>
		[AdditionalValue("300.0")]
		Hz300 = 960,

		/// <summary>
		/// 961
		/// </summary>
		[AdditionalValue("400.0")]
		Hz400 = 961,

		/// <summary>
		/// 962
		/// </summary>
		[AdditionalValue("500.0")]
		Hz500 = 962,

		/// <summary>
		/// 964
		/// </summary>
		[AdditionalValue("600.0")]
		Hz600 = 964,

		/// <summary>
		/// 965
		/// </summary>
		[AdditionalValue("700.0")]
		Hz700 = 965,

		/// <summary>
		/// 966
		/// </summary>
		[AdditionalValue("750.0")]
		Hz750 = 966,

		/// <summary>
		/// 967
		/// </summary>
		[AdditionalValue("800.0")]
		Hz800 = 967,

		/// <summary>
		/// 968
		/// </summary>
		[AdditionalValue("900.0")]
		Hz900 = 968,

		/// <summary>
		/// 969
		/// </summary>
		[AdditionalValue("1000.0")]
		Hz1000 = 969,

		/// <summary>
		/// 970
		/// </summary>
		[AdditionalValue("1100.0")]
		Hz1100 = 970,

		/// <summary>
		/// 971
		/// </summary>
		[AdditionalValue("1200.0")]
		Hz1200 = 971,

		/// <summary>
		/// 972
		/// </summary>
		[AdditionalValue("1500.0")]
		Hz1500 = 972,

		/// <summary>
		/// 973
		/// </summary>
		[AdditionalValue("2000.0")]
		Hz2000 = 973,

		/// <summary>
		/// 974
		/// </summary>
		[AdditionalValue("2400.0")]
		Hz2400 = 974,

		/// <summary>
		/// 975
		/// </summary>
		[AdditionalValue("2500.0")]
		Hz2500 = 975,

		/// <summary>
		/// 976
		/// </summary>
		[AdditionalValue("3000.0")]
		Hz3000 = 976,

		/// <summary>
		/// 977
		/// </summary>
		[AdditionalValue("4000.0")]
		Hz4000 = 977,

		/// <summary>
		/// 978
		/// </summary>
		[AdditionalValue("5000.0")]
		Hz5000 = 978,

		/// <summary>
		/// 979
		/// </summary>
		[AdditionalValue("6000.0")]
		Hz6000 = 979,

		/// <summary>
		/// 980
		/// </summary>
		[AdditionalValue("7000.0")]
		Hz7000 = 980,

		/// <summary>
		/// 981
		/// </summary>
		[AdditionalValue("7500.0")]
		Hz7500 = 981,

		/// <summary>
		/// 982
		/// </summary>
		[AdditionalValue("8000.0")]
		Hz8000 = 982,

		/// <summary>
		/// 983
		/// </summary>
		[AdditionalValue("9000.0")]
		Hz9000 = 983,

		/// <summary>
		/// 1100
		/// </summary>
		[AdditionalValue("10000.0")]
		Hz10000 = 1100,

		/// <summary>
		/// 1140
		/// </summary>
		[AdditionalValue("50000.0")]
		Hz50000 = 1140,

		/// <summary>
		/// 1150
		/// </summary>
		[AdditionalValue("100000.0")]
		Hz100000 = 1150
	}
}
