/*
 * Answers, for one command type, whether that command may be enabled, using three sources: whether
 * the matching pm-prefixed member of jpd_param is non-null, the projector model and atm flag held
 * by Program.mainCtrl, and the caller's onGamma, onCM and onCTemp switches. checkSetEnable only
 * reads this state and returns a bool. jpd_param on this instance, and PJ_Type and atm_flag on
 * Program.mainCtrl, therefore have to be set before it is called, or the affected commands report
 * false. Every branch that sets true first requires its jpd_param member to be non-null; the other
 * conditions only narrow that check and never replace it.
 */
using System;
using Network_Library;

namespace AppCtrl
{
    public partial class AppControl
    {
        /// <summary>
        /// Projector model used by the model-specific cases in checkSetEnable. Those cases read
        /// Program.mainCtrl.PJ_Type, so the value on this instance affects them only when this
        /// instance is Program.mainCtrl.
        /// </summary>
        public AppControl.ProjectorType PJ_Type
        {
            get;
            set;
        }

        /// <summary>
        /// Extra gate for the FW, FR, FG, FB, RW, RR, RG, RB, KW, KR, KG and KB cases. With it
        /// false, those twelve commands report false even when their jpd_param member is present.
        /// Like PJ_Type, checkSetEnable reads it from Program.mainCtrl rather than from this
        /// instance.
        /// </summary>
        public bool atm_flag;
        /// <summary>
        /// Parameter set whose pm-prefixed members, one per command type, are tested against null.
        /// A null member makes its command unavailable whatever the switches, model or atm flag
        /// say. Unlike PJ_Type and atm_flag, checkSetEnable reads this instance's own copy.
        /// </summary>
        public FileIO_Library.FileIO.st_parame jpd_param;

        /// <summary>
        /// Returns true only when the command's jpd_param member is non-null and any extra gate for
        /// that case passes. onGamma gates only DR, DG and DB. onCM gates the AR–AM, HR–HM, SR–SM
        /// and LR–LM groups. onCTemp gates CC, GR, GG and GB on every model, but OR, OG and OB only
        /// on X75. Switches that do not apply to a command are ignored, so passing true for all
        /// three shows which commands the model, atm flag and data allow.
        /// </summary>
        public bool checkSetEnable(EnvCmdType cmdType, bool onGamma, bool onCM, bool onCTemp)
        {
            // Starts false, so a case whose conditions fail, the MN and BN cases, and any value
            // without a case all return false.
            bool result = false;

            switch (cmdType)
            {
                // Member-only cases like this one enable the command as soon as its jpd_param
                // member exists, with no model, flag or switch check.
                case AppControl.EnvCmdType.PM:
                    if (jpd_param.pmpm != null)
                    {
                        result = true;
                    }
                    break;
                // Enabled only on X700, X500, X750 and X550. Any other PJ_Type, including the NX
                // and ZEUS_Z1 models, leaves result false even when pman is present.
                case AppControl.EnvCmdType.AN:
                    if (jpd_param.pman != null)
                    {
                        if (Program.mainCtrl.PJ_Type == ProjectorType.X700 ||
                            Program.mainCtrl.PJ_Type == ProjectorType.X500 ||
                            Program.mainCtrl.PJ_Type == ProjectorType.X750 ||
                            Program.mainCtrl.PJ_Type == ProjectorType.X550)
                        {
                            result = true;
                        }
                    }
                    break;
                // Uses AN's four X models plus NX9, NX7 and NX5. For example, NX7 with pmdi set
                // gives true, while ZEUS_Z1 or X75 with pmdi set gives false.
                case AppControl.EnvCmdType.DI:
                    if (jpd_param.pmdi != null)
                    {
                        if (Program.mainCtrl.PJ_Type == ProjectorType.X700 ||
                            Program.mainCtrl.PJ_Type == ProjectorType.X500 ||
                            Program.mainCtrl.PJ_Type == ProjectorType.X750 ||
                            Program.mainCtrl.PJ_Type == ProjectorType.X550 ||
                            Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                            Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                            Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                        {
                            result = true;
                        }
                    }
                    break;
                // PR and CL check only their members.
                case AppControl.EnvCmdType.PR:
                    if (jpd_param.pmpr != null) result = true;
                    break;
                case AppControl.EnvCmdType.CL:
                    if (jpd_param.pmcl != null) result = true;
                    break;
                // CC, GR, GG and GB each need their member and onCTemp true, on every model. For
                // example, pmcc present but onCTemp false returns false.
                case AppControl.EnvCmdType.CC:
                    if (jpd_param.pmcc != null)
                    {
                        // onCTemp is read only after the member check passes, so onCTemp true on
                        // its own never enables CC.
                        if (onCTemp)
                        {
                            result = true;
                        }
                    }
                    break;
                // Same rule as CC, applied to pmgr.
                case AppControl.EnvCmdType.GR:
                    if (jpd_param.pmgr != null)
                    {
                        if (onCTemp)
                        {
                            result = true;
                        }
                    }
                    break;
                // Same rule as CC, applied to pmgg.
                case AppControl.EnvCmdType.GG:
                    if (jpd_param.pmgg != null)
                    {
                        if (onCTemp)
                        {
                            result = true;
                        }
                    }
                    break;
                // The braces around this case body only add a scope; it behaves like the GR and GG
                // cases.
                case AppControl.EnvCmdType.GB:
                    {
                        if (jpd_param.pmgb != null)
                        {
                            if (onCTemp)
                            {
                                result = true;
                            }
                        }
                    }
                    break;
                // OR, OG and OB need onCTemp only on X75; on any other model the member alone
                // enables them. With pmor set and onCTemp false, PJ_Type X700 gives true but X75
                // gives false.
                case AppControl.EnvCmdType.OR:
                    if (jpd_param.pmor != null)
                    {
                        // X75 is the only model where these three cases also depend on onCTemp.
                        if (Program.mainCtrl.PJ_Type == ProjectorType.X75)
                        {
                            if (onCTemp)
                            {
                                result = true;
                            }
                        }
                        else
                        {
                            result = true;
                        }

                    }
                    break;
                // Same X75-only onCTemp rule as OR, applied to pmog.
                case AppControl.EnvCmdType.OG:
                    {
                        if (jpd_param.pmog != null)
                        {
                            if (Program.mainCtrl.PJ_Type == ProjectorType.X75)
                            {
                                if (onCTemp)
                                {
                                    result = true;
                                }
                            }
                            else
                            { result = true; }

                        }
                    }
                    break;
                // Same X75-only onCTemp rule again, applied to pmob.
                case AppControl.EnvCmdType.OB:
                    {
                        if (jpd_param.pmob != null)
                        {
                            if (Program.mainCtrl.PJ_Type == ProjectorType.X75)
                            {
                                if (onCTemp)
                                {
                                    result = true;
                                }
                            }
                            else
                            {
                                result = true;
                            }

                        }
                    }
                    break;
                // Member-only, like PR and CL.
                case AppControl.EnvCmdType.GT:
                    {
                        if (jpd_param.pmgt != null) result = true;
                    }
                    break;
                // FW, FR, FG and FB need both the member and atm_flag true on Program.mainCtrl.
                // Because && short-circuits, the flag is read only when the member is non-null.
                case AppControl.EnvCmdType.FW:
                    if (jpd_param.pmfw != null && Program.mainCtrl.atm_flag == true) result = true;
                    break;
                case AppControl.EnvCmdType.FR:
                    if (jpd_param.pmfr != null && Program.mainCtrl.atm_flag == true) result = true;
                    break;
                case AppControl.EnvCmdType.FG:
                    if (jpd_param.pmfg != null && Program.mainCtrl.atm_flag == true) result = true;
                    break;
                case AppControl.EnvCmdType.FB:
                    if (jpd_param.pmfb != null && Program.mainCtrl.atm_flag == true) result = true;
                    break;
                // CN, BR, CO, TI and RN depend only on their members.
                case AppControl.EnvCmdType.CN:
                    if (jpd_param.pmcn != null) result = true;
                    break;
                case AppControl.EnvCmdType.BR:
                    if (jpd_param.pmbr != null) result = true;
                    break;
                case AppControl.EnvCmdType.CO:
                    if (jpd_param.pmco != null) result = true;
                    break;
                case AppControl.EnvCmdType.TI:
                    if (jpd_param.pmti != null) result = true;
                    break;
                case AppControl.EnvCmdType.RN:
                    if (jpd_param.pmrn != null) result = true;
                    break;
                // MN and BN have no condition at all, so they return false whatever jpd_param
                // holds.
                case AppControl.EnvCmdType.MN:
                    break;
                case AppControl.EnvCmdType.BN:
                    break;
                // GC is member-only, while GF below is limited to X75.
                case AppControl.EnvCmdType.GC:
                    if (jpd_param.pmgc != null)
                    {
                        result = true;
                    }
                    break;
                // Only X75 can enable GF. For example, pmgf set with PJ_Type X700 returns false.
                case AppControl.EnvCmdType.GF:
                    if (jpd_param.pmgf != null)
                    {
                        if (Program.mainCtrl.PJ_Type == ProjectorType.X75)
                            result = true;
                    }
                    break;
                // DR, DG and DB are the only cases gated by onGamma. With onGamma false they are
                // disabled on every model.
                case AppControl.EnvCmdType.DR:
                    if (jpd_param.pmdr != null)
                    {
                        if (onGamma)
                        {
                            result = true;
                        }
                    }
                    break;
                case AppControl.EnvCmdType.DG:
                    if (jpd_param.pmdg != null)
                    {
                        if (onGamma)
                        {
                            result = true;
                        }
                    }
                    break;
                case AppControl.EnvCmdType.DB:
                    if (jpd_param.pmdb != null)
                    {
                        if (onGamma)
                        {
                            result = true;
                        }
                    }
                    break;
                // RW to RB follow the FW group's rule: the member must be present and atm_flag
                // must be true.
                case AppControl.EnvCmdType.RW:
                    if (jpd_param.pmrw != null && Program.mainCtrl.atm_flag == true)
                    {
                        result = true;
                    }
                    break;
                case AppControl.EnvCmdType.RR:
                    if (jpd_param.pmrr != null && Program.mainCtrl.atm_flag == true)
                    {
                        result = true;
                    }
                    break;
                case AppControl.EnvCmdType.RG:
                    if (jpd_param.pmrg != null && Program.mainCtrl.atm_flag == true)
                    {
                        result = true;
                    }
                    break;
                case AppControl.EnvCmdType.RB:
                    if (jpd_param.pmrb != null && Program.mainCtrl.atm_flag == true)
                    {
                        result = true;
                    }
                    break;
                // KW to KB follow the same rule, so with atm_flag false none of the K cases can be
                // enabled.
                case AppControl.EnvCmdType.KW:
                    if (jpd_param.pmkw != null && Program.mainCtrl.atm_flag == true)
                    {
                        result = true;
                    }
                    break;
                case AppControl.EnvCmdType.KR:
                    if (jpd_param.pmkr != null && Program.mainCtrl.atm_flag == true)
                    {
                        result = true;
                    }
                    break;
                case AppControl.EnvCmdType.KG:
                    if (jpd_param.pmkg != null && Program.mainCtrl.atm_flag == true)
                    {
                        result = true;
                    }
                    break;
                case AppControl.EnvCmdType.KB:
                    if (jpd_param.pmkb != null && Program.mainCtrl.atm_flag == true)
                    {
                        result = true;
                    }
                    break;
                // CB checks only its member.
                case AppControl.EnvCmdType.CB:
                    if (jpd_param.pmcb != null)
                    {
                        result = true;
                    }
                    break;


                // From here through LM, each case needs its member plus onCM. AO, HO, SO and LO
                // additionally exclude a set of models.
                case AppControl.EnvCmdType.AR:
                    if (jpd_param.pmar != null)
                    {
                        if (onCM)
                        {
                            result = true;
                        }
                    }
                    break;
                // AO shares its model exclusion with HO, SO and LO. With onCM true and pmao set,
                // X700 gives true, but X750, X550, ZEUS_Z1, NX9, NX7 or NX5 give false. Any
                // PJ_Type outside that list passes, X75 included.
                case AppControl.EnvCmdType.AO:
                    if (jpd_param.pmao != null)
                    {
                        if (onCM)
                        {
                            if (Program.mainCtrl.PJ_Type != ProjectorType.X750 &&
                                Program.mainCtrl.PJ_Type != ProjectorType.X550 &&
                                Program.mainCtrl.PJ_Type != ProjectorType.ZEUS_Z1 &&
                                Program.mainCtrl.PJ_Type != ProjectorType.NX9 &&
                                Program.mainCtrl.PJ_Type != ProjectorType.NX7 &&
                                Program.mainCtrl.PJ_Type != ProjectorType.NX5)
                            {
                                result = true;
                            }
                        }
                    }
                    break;
                // Plain onCM cases such as AY have no model restriction, unlike AO.
                case AppControl.EnvCmdType.AY:
                    if (jpd_param.pmay != null)
                    {
                        if (onCM)
                        {
                            result = true;
                        }
                    }
                    break;
                case AppControl.EnvCmdType.AG:
                    if (jpd_param.pmag != null)
                    {
                        if (onCM)
                        {
                            result = true;
                        }
                    }
                    break;
                case AppControl.EnvCmdType.AC:
                    if (jpd_param.pmac != null)
                    {
                        if (onCM)
                        {
                            result = true;
                        }
                    }
                    break;
                case AppControl.EnvCmdType.AB:
                    if (jpd_param.pmab != null)
                    {
                        if (onCM)
                        {
                            result = true;
                        }
                    }
                    break;
                case AppControl.EnvCmdType.AM:
                    if (jpd_param.pmam != null)
                    {
                        if (onCM)
                        {
                            result = true;
                        }
                    }
                    break;
                // HR to HM mirror the AR to AM group, using their own members.
                case AppControl.EnvCmdType.HR:
                    if (jpd_param.pmhr != null)
                    {
                        if (onCM)
                        {
                            result = true;
                        }
                    }
                    break;
                // Same onCM and model-exclusion rule as AO, applied to pmho.
                case AppControl.EnvCmdType.HO:
                    if (jpd_param.pmho != null)
                    {
                        if (onCM)
                        {
                            if (Program.mainCtrl.PJ_Type != ProjectorType.X750 &&
                                Program.mainCtrl.PJ_Type != ProjectorType.X550 &&
                                Program.mainCtrl.PJ_Type != ProjectorType.ZEUS_Z1 &&
                                Program.mainCtrl.PJ_Type != ProjectorType.NX9 &&
                                Program.mainCtrl.PJ_Type != ProjectorType.NX7 &&
                                Program.mainCtrl.PJ_Type != ProjectorType.NX5)
                            {
                                result = true;
                            }
                        }
                    }
                    break;
                case AppControl.EnvCmdType.HY:
                    if (jpd_param.pmhy != null)
                    {
                        if (onCM)
                        {
                            result = true;
                        }
                    }
                    break;
                case AppControl.EnvCmdType.HG:
                    if (jpd_param.pmhg != null)
                    {
                        if (onCM)
                        {
                            result = true;
                        }
                    }
                    break;
                case AppControl.EnvCmdType.HC:
                    if (jpd_param.pmhc != null)
                    {
                        if (onCM)
                        {
                            result = true;
                        }
                    }
                    break;
                case AppControl.EnvCmdType.HB:
                    if (jpd_param.pmhb != null)
                    {
                        if (onCM)
                        {
                            result = true;
                        }
                    }
                    break;
                case AppControl.EnvCmdType.HM:
                    if (jpd_param.pmhm != null)
                    {
                        if (onCM)
                        {
                            result = true;
                        }
                    }
                    break;
                // SR to SM mirror the AR to AM group again.
                case AppControl.EnvCmdType.SR:
                    if (jpd_param.pmsr != null)
                    {
                        if (onCM)
                        {
                            result = true;
                        }
                    }
                    break;
                // Same onCM and model-exclusion rule as AO, applied to pmso.
                case AppControl.EnvCmdType.SO:
                    if (jpd_param.pmso != null)
                    {
                        if (onCM)
                        {
                            if (Program.mainCtrl.PJ_Type != ProjectorType.X750 &&
                                Program.mainCtrl.PJ_Type != ProjectorType.X550 &&
                                Program.mainCtrl.PJ_Type != ProjectorType.ZEUS_Z1 &&
                                Program.mainCtrl.PJ_Type != ProjectorType.NX9 &&
                                Program.mainCtrl.PJ_Type != ProjectorType.NX7 &&
                                Program.mainCtrl.PJ_Type != ProjectorType.NX5)
                            {
                                result = true;
                            }
                        }
                    }
                    break;
                case AppControl.EnvCmdType.SY:
                    if (jpd_param.pmsy != null)
                    {
                        if (onCM)
                        {
                            result = true;
                        }
                    }
                    break;
                case AppControl.EnvCmdType.SG:
                    if (jpd_param.pmsg != null)
                    {
                        if (onCM)
                        {
                            result = true;
                        }
                    }
                    break;
                case AppControl.EnvCmdType.SC:
                    if (jpd_param.pmsc != null)
                    {
                        if (onCM)
                        {
                            result = true;
                        }
                    }
                    break;
                case AppControl.EnvCmdType.SB:
                    if (jpd_param.pmsb != null)
                    {
                        if (onCM)
                        {
                            result = true;
                        }
                    }
                    break;
                case AppControl.EnvCmdType.SM:
                    if (jpd_param.pmsm != null)
                    {
                        if (onCM)
                        {
                            result = true;
                        }
                    }
                    break;
                // LR to LM form the last onCM-gated group.
                case AppControl.EnvCmdType.LR:
                    if (jpd_param.pmlr != null)
                    {
                        if (onCM)
                        {
                            result = true;
                        }
                    }
                    break;
                // Same onCM and model-exclusion rule as AO, applied to pmlo.
                case AppControl.EnvCmdType.LO:
                    if (jpd_param.pmlo != null)
                    {
                        if (onCM)
                        {
                            if (Program.mainCtrl.PJ_Type != ProjectorType.X750 &&
                                Program.mainCtrl.PJ_Type != ProjectorType.X550 &&
                                Program.mainCtrl.PJ_Type != ProjectorType.ZEUS_Z1 &&
                                Program.mainCtrl.PJ_Type != ProjectorType.NX9 &&
                                Program.mainCtrl.PJ_Type != ProjectorType.NX7 &&
                                Program.mainCtrl.PJ_Type != ProjectorType.NX5)
                            {
                                result = true;
                            }
                        }
                    }
                    break;
                case AppControl.EnvCmdType.LY:
                    if (jpd_param.pmly != null)
                    {
                        if (onCM)
                        {
                            result = true;
                        }
                    }
                    break;
                case AppControl.EnvCmdType.LG:
                    if (jpd_param.pmlg != null)
                    {
                        if (onCM)
                        {
                            result = true;
                        }
                    }
                    break;
                case AppControl.EnvCmdType.LC:
                    if (jpd_param.pmlc != null)
                    {
                        if (onCM)
                        {
                            result = true;
                        }
                    }
                    break;
                case AppControl.EnvCmdType.LB:
                    if (jpd_param.pmlb != null)
                    {
                        if (onCM)
                        {
                            result = true;
                        }
                    }
                    break;
                case AppControl.EnvCmdType.LM:
                    if (jpd_param.pmlm != null)
                    {
                        if (onCM)
                        {
                            result = true;
                        }
                    }
                    break;
                // CM, LA and LP check only their members. CM in particular does not read onCM.
                case AppControl.EnvCmdType.CM:
                    if (jpd_param.pmcm != null)
                    {
                        result = true;
                    }
                    break;
                case AppControl.EnvCmdType.LA:
                    if (jpd_param.pmla != null)
                    {
                        result = true;
                    }
                    break;
                case AppControl.EnvCmdType.LP:
                    if (jpd_param.pmlp != null)
                    {
                        result = true;
                    }
                    break;
                // MA uses the same four-model whitelist as AN.
                case AppControl.EnvCmdType.MA:
                    if (jpd_param.pmma != null)
                    {
                        if (Program.mainCtrl.PJ_Type == ProjectorType.X700 ||
                            Program.mainCtrl.PJ_Type == ProjectorType.X500 ||
                            Program.mainCtrl.PJ_Type == ProjectorType.X750 ||
                            Program.mainCtrl.PJ_Type == ProjectorType.X550)
                        {
                            result = true;
                        }
                    }
                    break;
                // US allows the four X models plus NX9 only. NX7 and NX5 return false here,
                // although DI admits them.
                case AppControl.EnvCmdType.US:
                    if (jpd_param.pmus != null)
                    {
                        if (Program.mainCtrl.PJ_Type == ProjectorType.X700 ||
                            Program.mainCtrl.PJ_Type == ProjectorType.X500 ||
                            Program.mainCtrl.PJ_Type == ProjectorType.X750 ||
                            Program.mainCtrl.PJ_Type == ProjectorType.X550 ||
                            Program.mainCtrl.PJ_Type == ProjectorType.NX9)
                        {
                            result = true;
                        }
                    }
                    break;
                // RP is enabled on any model except ZEUS_Z1, NX9, NX7 and NX5, so X75, X700 and
                // the other X models pass when pmrp is set.
                case AppControl.EnvCmdType.RP:
                    if (jpd_param.pmrp != null && (Program.mainCtrl.PJ_Type != ProjectorType.ZEUS_Z1 &&
                        Program.mainCtrl.PJ_Type != ProjectorType.NX9 &&
                        Program.mainCtrl.PJ_Type != ProjectorType.NX7 &&
                        Program.mainCtrl.PJ_Type != ProjectorType.NX5))
                    {
                        result = true;
                    }
                    break;
                // EN checks only its member.
                case AppControl.EnvCmdType.EN:
                    if (jpd_param.pmen != null)
                    {
                        result = true;
                    }
                    break;
                // Same exclusion list as RP. For example, NX5 with pmdy set gives false, while
                // X500 gives true.
                case AppControl.EnvCmdType.DY:
                    if (jpd_param.pmdy != null && (Program.mainCtrl.PJ_Type != ProjectorType.ZEUS_Z1 &&
                        Program.mainCtrl.PJ_Type != ProjectorType.NX9 &&
                        Program.mainCtrl.PJ_Type != ProjectorType.NX7 &&
                        Program.mainCtrl.PJ_Type != ProjectorType.NX5))
                    {
                        result = true;
                    }
                    break;
                // ST checks only its member.
                case AppControl.EnvCmdType.ST:
                    if (jpd_param.pmst != null)
                    {
                        result = true;
                    }
                    break;
                // ME, GM and LL are enabled only on ZEUS_Z1, NX9, NX7 and NX5, the exact
                // complement of the RP and DY rule. If both members are present, exactly one of RP
                // and ME is enabled for any model.
                case AppControl.EnvCmdType.ME:
                    if (jpd_param.pmme != null)
                    {
                        if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                            Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                            Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                        {
                            result = true;
                        }
                    }
                    break;
                // Same four-model whitelist as ME, applied to pmgm.
                case AppControl.EnvCmdType.GM:
                    if (jpd_param.pmgm != null)
                    {
                        if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                            Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                            Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                        {
                            result = true;
                        }
                    }
                    break;
                // Same four-model whitelist as ME, applied to pmll.
                case AppControl.EnvCmdType.LL:
                    if (jpd_param.pmll != null)
                    {
                        if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                            Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                            Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                        {
                            result = true;
                        }
                    }
                    break;
                // TM and TL shorten that whitelist to NX9, NX7 and NX5, so ZEUS_Z1 returns false
                // here.
                case AppControl.EnvCmdType.TM:
                    if (jpd_param.pmtm != null)
                    {
                        if (Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                            Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                        {
                            result = true;
                        }
                    }
                    break;
                // Same three-model whitelist as TM, applied to pmtl.
                case AppControl.EnvCmdType.TL:
                    if (jpd_param.pmtl != null)
                    {
                        if (Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                            Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                        {
                            result = true;
                        }
                    }
                    break;
                // Command types without a case fall here and keep result false.
                default:
                    break;
            }
            // Single exit point. Only the matching case can have set result to true.
            return result;
        }
    }
}
