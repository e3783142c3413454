/*
 * Numeric ids for test types and their sub-measurements. Each top-level test is a multiple of 100,
 * from 100 to 1900, and a sub-measurement adds a multiple of 10 to its test's id, so integer
 * division by 100 recovers the test and the remainder orders its steps. For example, TID_PLC_OE is
 * 1130: 1130 / 100 = 11 points to TID_PLC at 1100, and 30 is its third step.
 */
namespace AnsurESA615Mini
{
    static class ESA615TestIDConstants
    {
        public const int TID_AUS = 100;

        public const int TID_MV = 200;

        public const int TID_MV_LTN = 210;

        public const int TID_MV_NTE = 220;

        public const int TID_MV_LTE = 230;

        public const int TID_PER = 300;

        public const int TID_EC = 400;

        public const int TID_PPV = 500;

        public const int TID_PPR = 600;

        public const int TID_PPL = 700;

        public const int TID_IR = 800;

        public const int TID_IR_MPE = 810;

        public const int TID_IR_APPE = 820;

        public const int TID_IR_MAP = 830;

        public const int TID_IR_MACP = 840;

        public const int TID_IR_APACP = 850;

        public const int TID_ELC = 900;

        public const int TID_ELC_NC = 910;

        public const int TID_ELC_ON = 920;

        public const int TID_ELC_NCRM = 930;

        public const int TID_ELC_ONRM = 940;

        public const int TID_ENLC = 1000;

        public const int TID_ENLC_NC = 1010;

        public const int TID_ENLC_ON = 1020;

        public const int TID_ENLC_OE = 1030;

        public const int TID_ENLC_NCRM = 1040;

        public const int TID_ENLC_ONRM = 1050;

        public const int TID_ENLC_OERM = 1060;

        public const int TID_PLC = 1100;

        public const int TID_PLC_NC = 1110;

        public const int TID_PLC_ON = 1120;

        public const int TID_PLC_OE = 1130;

        public const int TID_PLC_NCRM = 1140;

        public const int TID_PLC_ONRM = 1150;

        public const int TID_PLC_OERM = 1160;

        public const int TID_MOAP = 1200;

        public const int TID_MOAP_SFC = 1210;

        public const int TID_MOAP_SFRM = 1220;

        public const int TID_PAC = 1300;

        public const int TID_PAC_NC = 1310;

        public const int TID_PAC_ON = 1320;

        public const int TID_PAC_OE = 1330;

        public const int TID_PAC_NCRM = 1340;

        public const int TID_PAC_ONRM = 1350;

        public const int TID_PAC_OERM = 1360;

        public const int TID_AAPL = 1400;

        public const int TID_AAPL_SM = 1410;

        public const int TID_AEL = 1500;

        public const int TID_AEL_CE = 1510;

        public const int TID_AEL_OE = 1520;

        public const int TID_DL = 1600;

        public const int TID_DL_NC = 1610;

        public const int TID_DL_OE = 1620;

        public const int TID_DL_NCRM = 1630;

        public const int TID_DL_OERM = 1640;

        public const int TID_DEL = 1700;

        public const int TID_DEL_NC = 1710;

        public const int TID_DEL_OE = 1720;

        public const int TID_DEL_NCRM = 1730;

        public const int TID_DEL_OERM = 1740;

        public const int TID_DAPL = 1800;

        public const int TID_DAPL_NC = 1810;

        public const int TID_DAPL_NCRM = 1820;

        public const int TID_ECGPWS = 1900;

        /// <summary>
        /// These two ids use a separate numbering that overlaps the one above: 500 equals TID_PPV
        /// and 200 equals TID_MV, so a bare int cannot tell the two sets apart without context.
        /// </summary>
        public const int AVPI_TID_UM = 500;

        public const int AVPI_TID_CHKLST = 200;
    }
}
