/*
 * Declares the import and export of device data through files in a directory: each Import method
 * hands its records back through an out list, and each Export method writes a given list into a
 * DirectoryInfo for one Machines entry. Every method except InitializeFiles returns an int. The
 * Import methods take neither a directory nor a machine, unlike InitializeFiles and all the Export
 * methods.
 */
using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;
using System.IO;

namespace OBMEVAN.Data.IDAL.UDisk
{
    /// <summary>
    /// U盘数据导入导出
    /// </summary>
    public interface IUDataManager
    {
        bool InitializeFiles(DirectoryInfo dir, Machines Machine);
        /// <summary>
        /// PinWidth (9) and IsTFT (false) are the only import settings that have defaults.
        /// </summary>
        int ImportUserInfo(out List<UserInfo> lstUserInfo, int PinWidth = 9, bool IsTFT = false);
        int ImportFingerPrint(int FpVersion, out List<Template> lstTemplate);
        int ImportFingerVein(out List<FingerVein> lstFingerVein);
        int ImportBioTemplate(BioTemplateType bioTemplateType, out List<BioTemplate> lstFingerVein);
        int ImportFaceTemplate(out List<FaceTemp> lstFaceTemp);
        int ExportUserInfo(List<UserInfo> lstUserInfo, DirectoryInfo dir, Machines Machine, Dictionary<int, AccTimeseg> dicUserId_TimeSeg, bool useDefaultTZ = false);
        /// <summary>
        /// Fingerprints and finger veins can each be exported in two forms: one takes the
        /// type-specific list (Template, FingerVein) and the other a BioTemplate list.
        /// ExportBioTemplateData also takes a BioTemplate list, but it is given the BioTemplateType
        /// explicitly.
        /// </summary>
        int ExportFingerPrint(List<Template> lstFPTemplate, DirectoryInfo dir, Machines Machine);
        int ExportFingerPrintTemplate(List<BioTemplate> lstFPTemplate, DirectoryInfo dir, Machines Machine);
        int ExportFingerVein(List<FingerVein> lstFVTemplate, DirectoryInfo dir, Machines Machine);
        int ExportFingerVeinTemplate(List<BioTemplate> lstFVTemplate, DirectoryInfo dir, Machines Machine);
        int ExportFaceTemplate(List<FaceTemp> lstFaceTemplate, DirectoryInfo dir, Machines Machine);
        /// <summary>
        /// This overload is told apart from the one above only by its list's element type,
        /// BioTemplate instead of FaceTemp.
        /// </summary>
        int ExportFaceTemplate(List<BioTemplate> lstFaceTemplate, DirectoryInfo dir, Machines Machine);
        int ExportAuthorize(List<ObjUserAuthorize> lstUserAuthorize, DirectoryInfo dir, Machines Machine);
        int ExportTimeZone(List<AccTimeseg> lstTimeZone, DirectoryInfo dir, Machines Machine);
        int ExportHoliday(List<AccHolidays> lstHoliday, DirectoryInfo dir, Machines Machine);
        int ExportFirstCard(List<ObjFirstCard> lstFirstCard, DirectoryInfo dir, Machines Machine);
        int ExportBioTemplateData(List<BioTemplate> lstFPTemplate, BioTemplateType bioTemplateType, DirectoryInfo dir, Machines Machine);
        int ExportMultiCard(List<ObjMultimCard> lstMultimCard, DirectoryInfo dir, Machines Machine);
        int ExportInOutFun(List<ObjInOutFun> lstInOutFun, DirectoryInfo dir, Machines Machine);
    }
}
