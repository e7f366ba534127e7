/*
 * Maps the projector's stored adjustment settings to gamma bank numbers and register addresses,
 * and supplies numeric helpers for gamma and color data: a natural cubic spline, a 3×3 matrix
 * product and inverse, and a color-temperature estimate. Each bank method reads byte-array
 * settings from Program.mainCtrl.adjParam, decodes them as ASCII text, and walks a fixed decision
 * tree on cine filter, lamp power and source_type, plus drive mode or gamma calibration result
 * depending on PJ_Type. setP1BankNo and setRegP1BankNo both dispatch on PJ_Type to a ZEUS_Z1,
 * NX-series or generic variant. The first also returns red, green and blue addresses while the
 * second only sets bankNo_P1, so both must encode the same table. Settings that match no branch
 * generally yield bank 255.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace AppCtrl
{
    public partial class AppControl
    {
        /// <summary>
        /// Sets bankNo_M2 from cine filter, lamp power and the lens aperture read as a signed
        /// hexadecimal short. The aperture picks one of four banks in bands of 4 units, lamp power
        /// "1" adds 4 to the bank and filter "01" adds 16. When the filter is not "00"/"01" or the
        /// power is not "0"/"1", bankNo_M2 is left as it was rather than set to 255.
        /// </summary>
        public void setRegM2BankNo_LEOCI()
        {
            string s1;
            // A null setting becomes an empty string, which fails the hex parse below and so takes
            // the default.
            if (Program.mainCtrl.adjParam.lensAperture != null)
            {
                s1 = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lensAperture);
            }
            else
            {
                s1 = "";
            }
            short shortData;
            // With HexNumber a short is read as a 16-bit two's-complement pattern, so "FFF4" gives
            // -12 and "FFF8" gives -8. Anything unparsable, including empty, becomes 1, which
            // lands in the "> 0" branch and yields bank 255 once filter and power match.
            if (!short.TryParse(s1, System.Globalization.NumberStyles.HexNumber, null, out shortData)) shortData = 1; //default case (lens aperture not set)


            string s2;
            // Lamp power and cine filter are compared as exact strings below, so extra characters
            // or a different length match no branch.
            if (Program.mainCtrl.adjParam.lampPower != null)
            {
                s2 = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lampPower);
            }
            else
            {
                s2 = "";
            }
            string s3;
            if (Program.mainCtrl.adjParam.cineFilter != null)
            {
                s3 = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cineFilter);
            }
            else
            {
                s3 = "";
            }

            if (s3 == "00")
            {
                if (s2 == "0")
                {
                    // Each band includes its upper bound: -12 and below gives 4, -11..-8 gives 3,
                    // -7..-4 gives 2 and -3..0 gives 1. For example "FFF6" (-10) with filter "00"
                    // and power "0" gives bank 3.
                    if (shortData <= -12) bankNo_M2 = 4;
                    else if (shortData <= -8)  bankNo_M2 = 3;
                    else if (shortData <= -4)  bankNo_M2 = 2;
                    else if (shortData <= 0)  bankNo_M2 = 1;
                    else bankNo_M2 = 255;
                }
                else if (s2 == "1")
                {
                    // Same aperture bands shifted up by 4 for lamp power "1", giving banks 5 to 8.
                    if (shortData <= -12)  bankNo_M2 = 8;
                    else if (shortData <= -8)  bankNo_M2 = 7;
                    else if (shortData <= -4)  bankNo_M2 = 6;
                    else if (shortData <= 0)  bankNo_M2 = 5;
                    else bankNo_M2 = 255;
                }
            }
            else if (s3 == "01")
            {
                if (s2 == "0")
                {
                    // Filter "01" uses the same bands offset by 16, giving banks 17–20 for power
                    // "0" and 21–24 for power "1".
                    if (shortData <= -12)  bankNo_M2 = 20;
                    else if (shortData <= -8) bankNo_M2 = 19;
                    else if (shortData <= -4)  bankNo_M2 = 18;
                    else if (shortData <= 0)  bankNo_M2 = 17;
                    else bankNo_M2 = 255;
                }
                else if (s2 == "1")
                {
                    if (shortData <= -12)  bankNo_M2 = 24;
                    else if (shortData <= -8)  bankNo_M2 = 23;
                    else if (shortData <= -4)  bankNo_M2 = 22;
                    else if (shortData <= 0)  bankNo_M2 = 21;
                    else bankNo_M2 = 255;
                }
            }
        }

        /// <summary>
        /// Chooses the P1 gamma bank and returns the red, green and blue register addresses for it.
        /// ZEUS_Z1 and NX9/NX7/NX5 are handed to their own variants, and every other type uses the
        /// generic tree below, which also reads cmdrive. Every path assigns all three out
        /// parameters and bankNo_P1. For banks written as literal numbers, red = 11472 + 96 × (bank
        /// − 1), green is red + 32 and blue is red + 64; for example bank 8 gives 12144, 12176 and
        /// 12208.
        /// </summary>
        private void setP1BankNo(out ushort adrs_red, out ushort adrs_green, out ushort adrs_blue)
        {
            // The early returns mean the generic settings below, including cmdrive, are never read
            // for the ZEUS_Z1 or NX types.
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1)
            {
                setP1BankNo_ZEUS(out adrs_red, out adrs_green, out adrs_blue);
                return;
            }
            else if(Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                setP1BankNo_LEOCI(out adrs_red, out adrs_green, out adrs_blue);
                return;
            }
            string s3;
            if (Program.mainCtrl.adjParam.cineFilter != null)
            {
                s3 = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cineFilter);
            }
            else
            {
                s3 = "";
            }
            string s4;
            if (Program.mainCtrl.adjParam.lampPower != null)
            {
                s4 = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lampPower);
            }
            else
            {
                s4 = "";
            }
            string s5;
            if (Program.mainCtrl.adjParam.cmdrive != null)
            {
                s5 = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cmdrive);
            }
            else
            {
                s5 = "";
            }

            // Generic tree: filter "00"/"01" selects banks 1–6 or 7–12, and lamp power "0"/"1"
            // selects the lower or upper three of those. Within a group, a 2D source picks between
            // the first two banks by cmdrive, and any other source type takes the third.
            if (s3 == "00") //MG0
            {
                if (s4 == "0") //point0 lamp power
                {
                    // Only these four SourceType values count as 2D; every other source type skips
                    // the cmdrive check and gets bank 3.
                    if (source_type == SourceType._2D60Hz | source_type == SourceType._2D24Hz | source_type == SourceType._2D4K60Hz | source_type == SourceType._2D4K24Hz)
                    {
                        // cmdrive "0" selects the first bank of the group and "3", "4" or "5" the
                        // second. Any other value, including empty from a null setting, falls to
                        // bank 255.
                        if (s5 == "0")
                        {
                            adrs_red = 11472;
                            adrs_green = 11504;
                            adrs_blue = 11536;
                            bankNo_P1 = 1;
                        }
                        else if (s5 == "3" | s5 == "4" | s5 == "5")
                        {
                            adrs_red = 11568;
                            adrs_green = 11600;
                            adrs_blue = 11632;
                            bankNo_P1 = 2;
                        }
                        else
                        {
                            // No-match fallback used throughout: bank 255, with all three colors
                            // pointing at the same address 12624.
                            adrs_red = 12624;
                            adrs_green = 12624;
                            adrs_blue = 12624;
                            bankNo_P1 = 255;
                        }
                        
                    }
                    else
                    {
                        adrs_red = 11664;
                        adrs_green = 11696;
                        adrs_blue = 11728;
                        bankNo_P1 = 3;
                    }
                }
                else if (s4 == "1") //point1 lamp power
                {
                    // Same structure for lamp power "1", producing banks 4, 5 or 6.
                    if (source_type == SourceType._2D60Hz | source_type == SourceType._2D24Hz | source_type == SourceType._2D4K60Hz | source_type == SourceType._2D4K24Hz)
                    {
                        if (s5 == "0")
                        {
                            adrs_red = 11760;
                            adrs_green = 11792;
                            adrs_blue = 11824;
                            bankNo_P1 = 4;
                        }
                        else if (s5 == "3" | s5 == "4" | s5 == "5")
                        {
                            adrs_red = 11856;
                            adrs_green = 11888;
                            adrs_blue = 11920;
                            bankNo_P1 = 5;
                        }
                        else
                        {
                            adrs_red = 12624;
                            adrs_green = 12624;
                            adrs_blue = 12624;
                            bankNo_P1 = 255;
                        }
                    }
                    else
                    {
                        adrs_red = 11952;
                        adrs_green = 11984;
                        adrs_blue = 12016;
                        bankNo_P1 = 6;
                    }
                }
                else
                {
                    // Lamp power other than "0"/"1", including empty, takes the fallback.
                    adrs_red = 12624;
                    adrs_green = 12624;
                    adrs_blue = 12624;
                    bankNo_P1 = 255;
                }
            }
            else if (s3 == "01") //MG24
            {
                // MG24 mirrors MG0 with banks 7 to 12. Each address is 576 higher than its MG0
                // counterpart, for example 12048 versus 11472.
                if (s4 == "0") //point0 lamp power
                {
                    if (source_type == SourceType._2D60Hz | source_type == SourceType._2D24Hz | source_type == SourceType._2D4K60Hz | source_type == SourceType._2D4K24Hz)
                    {
                        if (s5 == "0")
                        {
                            adrs_red = 12048;
                            adrs_green = 12080;
                            adrs_blue = 12112;
                            bankNo_P1 = 7;
                        }
                        else if (s5 == "3" | s5 == "4" | s5 == "5")
                        {
                            adrs_red = 12144;
                            adrs_green = 12176;
                            adrs_blue = 12208;
                            bankNo_P1 = 8;
                        }
                        else
                        {
                            adrs_red = 12624;
                            adrs_green = 12624;
                            adrs_blue = 12624;
                            bankNo_P1 = 255;
                        }
                    }
                    else
                    {
                        adrs_red = 12240;
                        adrs_green = 12272;
                        adrs_blue = 12304;
                        bankNo_P1 = 9;
                    }
                }
                else if (s4 == "1") //point1 lamp power
                {
                    if (source_type == SourceType._2D60Hz | source_type == SourceType._2D24Hz | source_type == SourceType._2D4K60Hz | source_type == SourceType._2D4K24Hz)
                    {
                        if (s5 == "0")
                        {
                            adrs_red = 12336;
                            adrs_green = 12368;
                            adrs_blue = 12400;
                            // This slot's bank number is the constant SN_NUM rather than a
                            // literal, while its addresses continue the 96 spacing after bank 9's
                            // 12240.
                            bankNo_P1 = SN_NUM;
                        }
                        else if (s5 == "3" | s5 == "4" | s5 == "5")
                        {
                            adrs_red = 12432;
                            adrs_green = 12464;
                            adrs_blue = 12496;
                            bankNo_P1 = 11;
                        }
                        else
                        {
                            adrs_red = 12624;
                            adrs_green = 12624;
                            adrs_blue = 12624;
                            bankNo_P1 = 255;
                        }
                    }
                    else
                    {
                        adrs_red = 12528;
                        adrs_green = 12560;
                        adrs_blue = 12592;
                        bankNo_P1 = 12;
                    }
                }
                else
                {
                    adrs_red = 12624;
                    adrs_green = 12624;
                    adrs_blue = 12624;
                    bankNo_P1 = 255;
                }
            }
            else
            {
                // Cine filter other than "00"/"01", including empty from a null setting, takes the
                // fallback.
                adrs_red = 12624;
                adrs_green = 12624;
                adrs_blue = 12624;
                bankNo_P1 = 255;
            }
        }

        /// <summary>
        /// ZEUS_Z1 variant: cmdrive is not consulted, lamp power "0", "1" and "2" are treated
        /// alike, and among 2D sources the frame rate decides. The 24 Hz variants take banks 2/8,
        /// the 60 Hz variants 1/7, and non-2D sources 3/9. Addresses equal the generic table's for
        /// the same bank number.
        /// </summary>
        private void setP1BankNo_ZEUS(out ushort adrs_red, out ushort adrs_green, out ushort adrs_blue)
        {
            string s3;
            if (Program.mainCtrl.adjParam.cineFilter != null)
            {
                s3 = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cineFilter);
            }
            else
            {
                s3 = "";
            }
            string s4;
            if (Program.mainCtrl.adjParam.lampPower != null)
            {
                s4 = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lampPower);
            }
            else
            {
                s4 = "";
            }

            if (s3 == "00") //MG0
            {
                if (s4 == "0" || s4 == "1" || s4 == "2")
                {
                    // The outer test admits the four 2D types and the inner test picks out the two
                    // 24 Hz types, so the inner else is reached only for _2D60Hz and _2D4K60Hz.
                    if (source_type == SourceType._2D60Hz || source_type == SourceType._2D24Hz || source_type == SourceType._2D4K60Hz || source_type == SourceType._2D4K24Hz)
                    {
                        if (source_type == SourceType._2D24Hz || source_type == SourceType._2D4K24Hz)
                        {
                            adrs_red = 11568;
                            adrs_green = 11600;
                            adrs_blue = 11632;
                            bankNo_P1 = 2;
                        }
                        else
                        {
                            adrs_red = 11472;
                            adrs_green = 11504;
                            adrs_blue = 11536;
                            bankNo_P1 = 1;
                        }  
                    }
                    else
                    {
                        adrs_red = 11664;
                        adrs_green = 11696;
                        adrs_blue = 11728;
                        bankNo_P1 = 3;
                    }
                }
                else
                {
                    adrs_red = 12624;
                    adrs_green = 12624;
                    adrs_blue = 12624;
                    bankNo_P1 = 255;
                }
            }
            else if (s3 == "01") //MG24
            {
                if (s4 == "0" || s4 == "1" || s4 == "2")
                {
                    if (source_type == SourceType._2D60Hz || source_type == SourceType._2D24Hz || source_type == SourceType._2D4K60Hz || source_type == SourceType._2D4K24Hz)
                    {
                        if (source_type == SourceType._2D24Hz || source_type == SourceType._2D4K24Hz)
                        {
                            adrs_red = 12144;
                            adrs_green = 12176;
                            adrs_blue = 12208;
                            bankNo_P1 = 8;
                        }
                        else
                        {
                            adrs_red = 12048;
                            adrs_green = 12080;
                            adrs_blue = 12112;
                            bankNo_P1 = 7;
                        }
                    }
                    else
                    {
                        adrs_red = 12240;
                        adrs_green = 12272;
                        adrs_blue = 12304;
                        bankNo_P1 = 9;
                    }
                }
                else
                {
                    adrs_red = 12624;
                    adrs_green = 12624;
                    adrs_blue = 12624;
                    bankNo_P1 = 255;
                }
            }
            else
            {
                adrs_red = 12624;
                adrs_green = 12624;
                adrs_blue = 12624;
                bankNo_P1 = 255;
            }
        }

        /// <summary>
        /// NX9/NX7/NX5 variant: a gamma calibration result of "1" overrides everything and selects
        /// bank 14 at 12720, 12752, 12784. Otherwise filter, power and 2D-ness choose among banks
        /// 1, 3, 4, 6, 7, 9, SN_NUM and 12. cmdrive is ignored, so banks 2, 5, 8 and 11 never occur
        /// here.
        /// </summary>
        private void setP1BankNo_LEOCI(out ushort adrs_red, out ushort adrs_green, out ushort adrs_blue)
        {
            string s3;
            if (Program.mainCtrl.adjParam.cineFilter != null)
            {
                s3 = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cineFilter);
            }
            else
            {
                s3 = "";
            }
            string s4;
            if (Program.mainCtrl.adjParam.lampPower != null)
            {
                s4 = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lampPower);
            }
            else
            {
                s4 = "";
            }
            string s8;
            if (Program.mainCtrl.adjParam.gammaCalibResult != null)
            {
                s8 = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.gammaCalibResult);
            }
            else
            {
                s8 = "";
            }

            // This test comes before the filter test, so a direct-gamma result wins even when cine
            // filter or lamp power are unset or unrecognized.
            if (s8 == "1") //direct gamma
            {
                adrs_red = 12720;
                adrs_green = 12752;
                adrs_blue = 12784;
                bankNo_P1 = 14;
            }
            else if (s3 == "00") //MG0
            {
                if (s4 == "0") //point0 lamp power
                {
                    if (source_type == SourceType._2D60Hz | source_type == SourceType._2D24Hz | source_type == SourceType._2D4K60Hz | source_type == SourceType._2D4K24Hz)
                    {
                        adrs_red = 11472;
                        adrs_green = 11504;
                        adrs_blue = 11536;
                        bankNo_P1 = 1;
                    }
                    else
                    {
                        adrs_red = 11664;
                        adrs_green = 11696;
                        adrs_blue = 11728;
                        bankNo_P1 = 3;
                    }
                }
                else if (s4 == "1") //point1 lamp power
                {
                    if (source_type == SourceType._2D60Hz | source_type == SourceType._2D24Hz | source_type == SourceType._2D4K60Hz | source_type == SourceType._2D4K24Hz)
                    {
                        adrs_red = 11760;
                        adrs_green = 11792;
                        adrs_blue = 11824;
                        bankNo_P1 = 4;
                    }
                    else
                    {
                        adrs_red = 11952;
                        adrs_green = 11984;
                        adrs_blue = 12016;
                        bankNo_P1 = 6;
                    }
                }
                else
                {
                    adrs_red = 12624;
                    adrs_green = 12624;
                    adrs_blue = 12624;
                    bankNo_P1 = 255;
                }
            }
            else if (s3 == "01") //MG24
            {
                if (s4 == "0") //point0 lamp power
                {
                    if (source_type == SourceType._2D60Hz | source_type == SourceType._2D24Hz | source_type == SourceType._2D4K60Hz | source_type == SourceType._2D4K24Hz)
                    {
                        adrs_red = 12048;
                        adrs_green = 12080;
                        adrs_blue = 12112;
                        bankNo_P1 = 7;
                    }
                    else
                    {
                        adrs_red = 12240;
                        adrs_green = 12272;
                        adrs_blue = 12304;
                        bankNo_P1 = 9;
                    }
                }
                else if (s4 == "1") //point1 lamp power
                {
                    if (source_type == SourceType._2D60Hz | source_type == SourceType._2D24Hz | source_type == SourceType._2D4K60Hz | source_type == SourceType._2D4K24Hz)
                    {
                        adrs_red = 12336;
                        adrs_green = 12368;
                        adrs_blue = 12400;
                        bankNo_P1 = SN_NUM;
                    }
                    else
                    {
                        adrs_red = 12528;
                        adrs_green = 12560;
                        adrs_blue = 12592;
                        bankNo_P1 = 12;
                    }
                }
                else
                {
                    adrs_red = 12624;
                    adrs_green = 12624;
                    adrs_blue = 12624;
                    bankNo_P1 = 255;
                }
            }
            else
            {
                adrs_red = 12624;
                adrs_green = 12624;
                adrs_blue = 12624;
                bankNo_P1 = 255;
            }
        }

        /// <summary>
        /// Makes the same bank choice as setP1BankNo but sets only bankNo_P1, without addresses.
        /// The two trees are written out separately, so a bank rule changed in one must be changed
        /// in the other. Otherwise bankNo_P1 set here will disagree with the addresses setP1BankNo
        /// picks for the same settings.
        /// </summary>
        public void setRegP1BankNo()
        {
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1)
            {
                setRegP1BankNo_ZEUS();
                return;
            }
            else if (Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                setRegP1BankNo_LEOCI();
                return;
            }
            string s3;
            if (Program.mainCtrl.adjParam.cineFilter != null)
            {
                s3 = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cineFilter);
            }
            else
            {
                s3 = "";
            }
            string s4;
            if (Program.mainCtrl.adjParam.lampPower != null)
            {
                s4 = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lampPower);
            }
            else
            {
                s4 = "";
            }
            string s5;
            if (Program.mainCtrl.adjParam.cmdrive != null)
            {
                s5 = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cmdrive);
            }
            else
            {
                s5 = "";
            }

            if (s3 == "00") //MG0
            {
                if (s4 == "0") //point0 lamp power
                {
                    if (source_type == SourceType._2D60Hz | source_type == SourceType._2D24Hz | source_type == SourceType._2D4K60Hz | source_type == SourceType._2D4K24Hz)
                    {
                        // cmdrive check as in setP1BankNo: "0" gives the first bank, "3"/"4"/"5"
                        // the second, and anything else 255.
                        if (s5 == "0")
                            bankNo_P1 = 1;
                        else if (s5 == "3" | s5 == "4" | s5 == "5")
                            bankNo_P1 = 2;
                        else
                            bankNo_P1 = 255;
                    }
                    else
                        bankNo_P1 = 3;
                }
                else if (s4 == "1") //point1 lamp power
                {
                    if (source_type == SourceType._2D60Hz | source_type == SourceType._2D24Hz | source_type == SourceType._2D4K60Hz | source_type == SourceType._2D4K24Hz)
                    {
                        if (s5 == "0")
                            bankNo_P1 = 4;
                        else if (s5 == "3" | s5 == "4" | s5 == "5")
                            bankNo_P1 = 5;
                        else
                            bankNo_P1 = 255;
                    }
                    else
                        bankNo_P1 = 6;
                }
                else
                    bankNo_P1 = 255;
            }
            else if (s3 == "01") //MG24
            {
                if (s4 == "0") //point0 lamp power
                {
                    if (source_type == SourceType._2D60Hz | source_type == SourceType._2D24Hz | source_type == SourceType._2D4K60Hz | source_type == SourceType._2D4K24Hz)
                    {
                        if (s5 == "0")
                            bankNo_P1 = 7;
                        else if (s5 == "3" | s5 == "4" | s5 == "5")
                            bankNo_P1 = 8;
                        else
                            bankNo_P1 = 255;
                    }
                    else
                        bankNo_P1 = 9;
                }
                else if (s4 == "1") //point1 lamp power
                {
                    if (source_type == SourceType._2D60Hz | source_type == SourceType._2D24Hz | source_type == SourceType._2D4K60Hz | source_type == SourceType._2D4K24Hz)
                    {
                        if (s5 == "0")
                            bankNo_P1 = SN_NUM;
                        else if (s5 == "3" | s5 == "4" | s5 == "5")
                            bankNo_P1 = 11;
                        else
                            bankNo_P1 = 255;
                    }
                    else
                        bankNo_P1 = 12;
                }
                else
                    bankNo_P1 = 255;
            }
            else
                bankNo_P1 = 255;
        }

        /// <summary>
        /// Address-free counterpart of setP1BankNo_ZEUS with identical bank choices; lamp power "0"
        /// to "2" are equivalent and only frame rate splits the 2D sources.
        /// </summary>
        public void setRegP1BankNo_ZEUS()
        {
            string s3;
            if (Program.mainCtrl.adjParam.cineFilter != null)
            {
                s3 = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cineFilter);
            }
            else
            {
                s3 = "";
            }
            string s4;
            if (Program.mainCtrl.adjParam.lampPower != null)
            {
                s4 = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lampPower);
            }
            else
            {
                s4 = "";
            }

            if (s3 == "00") //MG0
            {
                if (s4 == "0" || s4 == "1" || s4 == "2")
                {
                    if (source_type == SourceType._2D60Hz || source_type == SourceType._2D24Hz || source_type == SourceType._2D4K60Hz || source_type == SourceType._2D4K24Hz)
                    {
                        if (source_type == SourceType._2D24Hz || source_type == SourceType._2D4K24Hz)
                            bankNo_P1 = 2;
                        else
                            bankNo_P1 = 1;
                    }
                    else
                        bankNo_P1 = 3;
                }
                else
                    bankNo_P1 = 255;
            }
            else if (s3 == "01") //MG24
            {
                if (s4 == "0" || s4 == "1" || s4 == "2")
                {
                    if (source_type == SourceType._2D60Hz || source_type == SourceType._2D24Hz || source_type == SourceType._2D4K60Hz || source_type == SourceType._2D4K24Hz)
                    {
                        if (source_type == SourceType._2D24Hz || source_type == SourceType._2D4K24Hz)
                            bankNo_P1 = 8;
                        else
                            bankNo_P1 = 7;
                    }
                    else
                        bankNo_P1 = 9;
                }
                else
                    bankNo_P1 = 255;
            }
            else
                bankNo_P1 = 255;
        }

        /// <summary>
        /// Address-free counterpart of setP1BankNo_LEOCI; gamma result "1" again overrides filter
        /// and power with bank 14, and cmdrive is not read.
        /// </summary>
        public void setRegP1BankNo_LEOCI()
        {
            string s3;
            if (Program.mainCtrl.adjParam.cineFilter != null)
            {
                s3 = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cineFilter);
            }
            else
            {
                s3 = "";
            }
            string s4;
            if (Program.mainCtrl.adjParam.lampPower != null)
            {
                s4 = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lampPower);
            }
            else
            {
                s4 = "";
            }
            string s8;
            if (Program.mainCtrl.adjParam.gammaCalibResult != null)
            {
                s8 = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.gammaCalibResult);
            }
            else
            {
                s8 = "";
            }

            if (s8 == "1") //direct gamma
            {
                bankNo_P1 = 14;
            }
            else if (s3 == "00") //MG0
            {
                if (s4 == "0") //point0 lamp power
                {
                    if (source_type == SourceType._2D60Hz | source_type == SourceType._2D24Hz | source_type == SourceType._2D4K60Hz | source_type == SourceType._2D4K24Hz)
                        bankNo_P1 = 1;
                    else
                        bankNo_P1 = 3;
                }
                else if (s4 == "1") //point1 lamp power
                {
                    if (source_type == SourceType._2D60Hz | source_type == SourceType._2D24Hz | source_type == SourceType._2D4K60Hz | source_type == SourceType._2D4K24Hz)
                        bankNo_P1 = 4;
                    else
                        bankNo_P1 = 6;
                }
                else
                    bankNo_P1 = 255;
            }
            else if (s3 == "01") //MG24
            {
                if (s4 == "0") //point0 lamp power
                {
                    if (source_type == SourceType._2D60Hz | source_type == SourceType._2D24Hz | source_type == SourceType._2D4K60Hz | source_type == SourceType._2D4K24Hz)
                        bankNo_P1 = 7;
                    else
                        bankNo_P1 = 9;
                }
                else if (s4 == "1") //point1 lamp power
                {
                    if (source_type == SourceType._2D60Hz | source_type == SourceType._2D24Hz | source_type == SourceType._2D4K60Hz | source_type == SourceType._2D4K24Hz)
                        bankNo_P1 = SN_NUM;
                    else
                        bankNo_P1 = 12;
                }
                else
                    bankNo_P1 = 255;
            }
            else
                bankNo_P1 = 255;
        }

        /// <summary>
        /// Fits a natural cubic spline through gamma knot points and writes its value at each
        /// integer input level into outData, giving a dense lookup curve. Knot x positions come
        /// from the step table chosen by gammaCalibType, each byte shifted left 8 so a byte of 16
        /// gives 4096, with the last knot forced to 65535. Knot y values come from inData when its
        /// length equals the knot count. Otherwise they are the shifted table bytes, so the curve
        /// follows the knot positions except at the last knot. Knot x positions must strictly
        /// increase, since a zero-width interval divides by zero in the coefficient steps.
        /// </summary>
        private void splineCalc(ref Double[] inData, ref Double[] outData)
        {
            int x, y;
            int start, end;
            UInt16 maxData = 65535;
            int gStep;
            Byte[] gStepArr;
            // gammaCalibType selects knot count and table together; case 3 pairs GstepCommand with
            // GammaSteps17, and any unknown value falls back like 0. The chosen table must hold at
            // least gStep bytes, since the fallback y loop reads every entry.
            switch (gammaCalibType)
            {
                case 0: gStep = GSTEP_ORIGIN; gStepArr = GAMMASTEP_ORIGIN; break;
                case 1: gStep = 9; gStepArr = GammaSteps9; break;
                case 2: gStep = GSTEP_33; gStepArr = GammaSteps33; break;
                case 3: gStep = GstepCommand; gStepArr = GammaSteps17; break;
                default: gStep = GSTEP_ORIGIN; gStepArr = GAMMASTEP_ORIGIN; break;
            }
            Double[] gamma = new Double[gStep];
            Double[] ytmp = new Double[gStep];
            Double[] b = new Double[gStep];
            Double[] c = new Double[gStep];
            Double[] d = new Double[gStep];

            Double[] h = new Double[gStep];
            Double[] p = new Double[gStep];
            Double[] u = new Double[gStep];
            Double[] v = new Double[gStep];
            Double[] w = new Double[gStep];
            Double[] z = new Double[gStep];
            // A shifted byte is at most 65280, and the last knot is pinned to the 16-bit maximum
            // so the curve spans the full input range.
            for (x = 0; x < gStep; x++)
            {
                if(x < gStep -1) gamma[x] = (gStepArr[x] << 8);
                else gamma[x] = maxData;
            }

            for (x = 0; x < gStep; x++)
            {
                if (inData.Length == gStep)
                {
                    ytmp[x] = inData[x];
                }
                else
                    ytmp[x] = (gStepArr[x] << 8);
            }

            // b holds the constant term of each interval polynomial, equal to the knot y value.
            for (x = 0; x < gStep; x++)
            {
                b[x] = ytmp[x];
            }

            // p[x] is the width of interval x between knots x and x + 1.
            for (x = 0; x < gStep - 1; x++)
            {
                p[x] = gamma[x + 1] - gamma[x];
            }

            // d is the right-hand side of the tridiagonal system for the quadratic coefficients at
            // interior knots; its end entries stay zero.
            for (x = 1; x < gStep - 1; x++)
            {
                d[x] = (3 / p[x]) * (b[x + 1] - b[x]) - (3 / p[x - 1]) * (b[x] - b[x - 1]);
            }
            // Forward sweep of a tridiagonal solve: h is the reduced diagonal, u the normalized
            // super-diagonal and w the reduced right-hand side. The zero start values make the
            // first knot's quadratic term come out zero.
            h[0] = 0;
            u[0] = 0;
            w[0] = 0;
            for (x = 1; x < gStep - 1; x++)
            {
                h[x] = 2 * (gamma[x + 1] - gamma[x - 1]) - p[x - 1] * u[x - 1];
                u[x] = p[x] / h[x];
                w[x] = (d[x] - p[x - 1] * w[x - 1]) / h[x];
            }
            // Setting v at the last knot to 0, together with w[0] = u[0] = 0 giving v[0] = 0,
            // imposes zero curvature at both ends, the natural spline boundary.
            h[gStep - 1] = 1;
            w[gStep - 1] = 0;
            v[gStep - 1] = 0;
            // Back substitution yields v, the quadratic coefficient at each knot, from which each
            // interval's slope c and cubic coefficient z follow.
            for (x = gStep - 2; x >= 0; x--)
            {
                v[x] = w[x] - u[x] * v[x + 1];
                c[x] = (b[x + 1] - b[x]) / p[x] - (p[x] * (v[x + 1] + 2 * v[x])) / 3;
                z[x] = (v[x + 1] - v[x]) / (3 * p[x]);
            }

            // Each interval covers integer inputs from its knot up to but not including the next.
            // The last interval adds one, so the final knot value itself is also written.
            for (x = 0; x < gStep - 1; x++)
            {
                start = (int)gamma[x];
                if (x < gStep - 2) end = (int)gamma[x + 1];
                else end = (int)gamma[x + 1] + 1;

                for (y = start; y < end; y++)
                {
                    // The cubic is evaluated at offset t = y − knot as b + c·t + v·t² + z·t³.
                    // Negative results are clamped to 0, while values above 65535 pass through
                    // unchanged.
                    Double out_temp = b[x] + c[x] * (y - gamma[x]) + v[x] * Math.Pow(y - gamma[x], 2) + z[x] * Math.Pow(y - gamma[x], 3);
                    if (out_temp < 0)
                        out_temp = 0;

                    // Levels beyond the end of outData are skipped, so a shorter output array
                    // receives only the low part of the curve.
                    if (y < outData.Length)
                        outData[y] = out_temp;
                }
            }
        }

        /// <summary>
        /// Multiplies two 3×3 matrices stored row-major in 9-element arrays, giving C = A × B with
        /// index 3·row + col. Both inputs are copied into local 2-D arrays before C is written, so
        /// C may be the same array as A or B. If any array does not have 9 elements, the caller's C
        /// reference is set to null and nothing is computed.
        /// </summary>
        private void matrixMulti(ref Double[] A, ref Double[] B, ref Double[] C)
        {
            int x, y;
            Double[,] tmp1 = new Double[3, 3];
            Double[,] tmp2 = new Double[3, 3];
            Double[,] tmp3 = new Double[3, 3];
            if ((A.Length != 9) || (B.Length != 9) || (C.Length != 9))
            {
                C = null;
                return;
            }
            for (x = 0; x < 3; x++)
            {
                for (y = 0; y < 3; y++)
                {
                    tmp1[x, y] = A[3 * x + y];
                    tmp2[x, y] = B[3 * x + y];
                }
            }
            for (x = 0; x < 3; x++)
            {
                for (y = 0; y < 3; y++)
                {
                    tmp3[x, y] = tmp1[x, 0] * tmp2[0, y] + tmp1[x, 1] * tmp2[1, y] + tmp1[x, 2] * tmp2[2, y];
                }
            }
            for (x = 0; x < 3; x++)
            {
                for (y = 0; y < 3; y++)
                {
                    C[3 * x + y] = tmp3[x, y];
                }
            }
        }

        /// <summary>
        /// Inverts a row-major 3×3 matrix by Gauss–Jordan elimination, applying the same row
        /// operations to an identity matrix m, which ends as the inverse. Rows are never swapped,
        /// so a zero met on the diagonal during elimination sets the caller's B to null; the
        /// permutation matrix [[0,1,0],[1,0,0],[0,0,1]] is one such input. A wrong array length
        /// also sets B to null. B is written only after elimination finishes, so it may be the same
        /// array as A.
        /// </summary>
        private void matrixInverse(ref Double[] A, ref Double[] B)
        {
            int x, y, z;
            Double d;
            Double[,] m = new Double[3, 3];
            Double[,] c = new Double[3, 3];
            if ((A.Length != 9) || (B.Length != 9))
            {
                B = null;
                return;
            }
            for (x = 0; x < 3; x++)
            {
                for (y = 0; y < 3; y++)
                {
                    c[x, y] = A[3 * x + y];
                    m[x, y] = (x == y) ? 1 : 0;
                }
            }
            for (x = 0; x < 3; x++)
            {
                // Scaling the pivot row by 1/c[x,x] turns the pivot into 1 before other rows are
                // cleared.
                if (c[x, x] != 0) d = 1 / c[x, x];
                else
                {
                    B = null;
                    return;
                }

                for (y = 0; y < 3; y++)
                {
                    c[x, y] *= d;
                    m[x, y] *= d;
                }

                // Multiples of the pivot row are subtracted from every other row, above and below,
                // to clear column x, so no back substitution is needed afterwards.
                for (y = 0; y < 3; y++)
                {
                    if (x != y)
                    {
                        d = c[y, x];
                        for (z = 0; z < 3; z++)
                        {
                            c[y, z] -= (c[x, z] * d);
                            m[y, z] -= (m[x, z] * d);
                        }
                    }
                }
            }
            for (x = 0; x < 3; x++)
            {
                for (y = 0; y < 3; y++)
                {
                    B[3 * x + y] = m[x, y];
                }
            }
        }

        /// <summary>
        /// Estimates correlated color temperature from tristimulus X, Y, Z. It converts to CIE 1960
        /// u, v and scans the 31 rows of UvTemperatureTable, each a line through (u, v) with slope
        /// in column 2, for the first neighboring pair of rows whose signed offsets change sign.
        /// Linear interpolation between those rows gives CT as the reciprocal of the interpolated
        /// RiseTimeTable value, and delta as the signed distance from the interpolated point. It
        /// returns 1 on success, and 0 with CT and delta left at -1 for near-zero input or when no
        /// sign change occurs.
        /// </summary>
        public int calcColotTemp(Double X, Double Y, Double Z, out Double CT, out Double delta)
        {
            CT = -1;
            delta = -1;

            // All three components near zero would make the u, v denominator X + 15Y + 3Z zero, so
            // such input is rejected here.
            if (X  < 0.00000000000000000001 && Y  < 0.00000000000000000001 && Z  < 0.00000000000000000001)
                return 0;

            Double uu = 4 * X  / (X  + 15 * Y  + 3 * Z );
            Double uv = 6 * Y  / (X  + 15 * Y  + 3 * Z );
            Double di, dif;
            Double dif_pr = 0;
            dif = 0;
            Double incX, incY;
            int x = 0;
            for (x = 0; x < 31; x++)
            {
                // This is the point's offset along v from row x's line, not yet normalized; during
                // the scan only its sign matters.
                dif = uv - UvTemperatureTable[x, 1] - UvTemperatureTable[x, 2] * (uu - UvTemperatureTable[x, 0]); //distance

                // A sign change between row x−1 and row x brackets the point. Requiring x > 0
                // keeps row 0 from being compared with nothing, so after a break x is at least 1
                // and x−1 is a valid index.
                if (x > 0 && ((dif < 0 && dif_pr >= 0) || (dif >= 0 && dif_pr < 0))) break;

                dif_pr = dif;
            }
            // Reaching 31 means no neighboring pair bracketed the point, so the -1 results stand.
            if (x == 31) return 0;

            // Dividing by √(1 + slope²) turns each vertical offset into the perpendicular distance
            // to its line.
            dif /= Math.Sqrt(1 + UvTemperatureTable[x, 2] * UvTemperatureTable[x, 2]);
            dif_pr /= Math.Sqrt(1 + UvTemperatureTable[x - 1, 2] * UvTemperatureTable[x - 1, 2]);

            // di is the fraction of the way from row x−1 to row x. For example dif_pr = 0.002 and
            // dif = −0.006 give di = 0.25, so CT = 1 / (R[x−1] + 0.25·(R[x] − R[x−1])), with R the
            // RiseTimeTable.
            di = dif_pr / (dif_pr - dif);
            CT = 1 / ((RiseTimeTable[x] - RiseTimeTable[x - 1]) * di + RiseTimeTable[x - 1]);

            // The point at the same fraction between the two rows' (u, v) entries is the reference
            // that delta is measured from.
            incX = ((UvTemperatureTable[x, 0] - UvTemperatureTable[x - 1, 0]) * di + UvTemperatureTable[x - 1, 0]);
            incY = ((UvTemperatureTable[x, 1] - UvTemperatureTable[x - 1, 1]) * di + UvTemperatureTable[x - 1, 1]);

            delta = Math.Sqrt((uu - incX) * (uu - incX) + (uv - incY) * (uv - incY));
            // delta is made negative when the point's v lies below the interpolated reference v.
            if((uv - incY) < 0)
            {
                delta *= -1;
            }

            return 1;
        }

    }
}
