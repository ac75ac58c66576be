/*
 * Converts face templates between the database FaceTemp record, the fixed-layout U-disk FaceTemp
 * struct and the PullSDK ObjFaceTemp object. Several faces can be packed into one database record
 * by serialising each into a 2576-byte slot of a single Template array and tagging the record with
 * FaceId 50. The U-disk and PullSDK exports detect that tag and unpack the record through
 * SplitDBFace2StdUFace. Single-item overloads wrap their argument in a one-element list and
 * delegate to the list versions, and no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model;
using Model = OBMEVAN.Data.Model;

namespace OBMEVAN.MachinesManager.UDisk
{
    public class FaceDataConverter
    {
        /// <summary>
        /// Packs database face records into one record, returning null for a null or empty list.
        /// Header fields other than Size, FaceId and Template come from the first element, so
        /// metadata of later elements survives only inside their serialised structs.
        /// </summary>
        public static FaceTemp MergeDBFace(List<FaceTemp> lstFace)
        {
            if (lstFace == null || lstFace.Count <= 0)
            {
                return null;
            }
            // Fixed stride per packed face: element i starts at byte i * 2576, so three faces give
            // a 7728-byte Template.
            int FaceInfoLength = 2576;
            byte[] TemporaryFace;
            byte[] MergedFace = new byte[lstFace.Count * FaceInfoLength];
            for (int i = 0; i < lstFace.Count;  i++)
            {
                FaceTemp _Face = lstFace[i];

                // Numeric fields are narrowed by casts (UserId to ushort, FaceId and Valid to
                // byte), so out-of-range values keep only their low bits in an unchecked context.
                TemporaryFace = StructureHelper.Struct2Bytes<Model.StdUDiskModel.FaceTemp>(new Model.StdUDiskModel.FaceTemp()
                {
                    ActiveTime = (uint)_Face.ActiveTime,
                    Face = _Face.Template,
                    FaceID = (byte)_Face.FaceId,
                    PIN = (ushort)_Face.UserId,
                    Reserve = (ushort)_Face.Reserve,
                    Size = (ushort)_Face.Size,
                    Valid = (byte)_Face.Valid,
                    VfCount = (uint)_Face.VFCOUNT,
                });
                // Any bytes of the slot that the serialised struct does not fill stay zero from
                // the array allocation.
                Array.Copy(TemporaryFace, 0, MergedFace, i * FaceInfoLength, TemporaryFace.Length);
            }
            FaceTemp _MergedFaceInfo = new FaceTemp();
            _MergedFaceInfo.Size = MergedFace.Length;
            _MergedFaceInfo.UserId = lstFace[0].UserId;
            _MergedFaceInfo.Pin = lstFace[0].Pin;
            // FaceId 50 marks the record as packed, and DBFace2StdUFace and DBFace2PullFace test
            // for this value to decide whether to unpack it.
            _MergedFaceInfo.FaceId = 50;
            _MergedFaceInfo.Valid = lstFace[0].Valid;
            _MergedFaceInfo.Reserve = lstFace[0].Reserve;
            _MergedFaceInfo.ActiveTime = lstFace[0].ActiveTime;
            _MergedFaceInfo.VFCOUNT = lstFace[0].VFCOUNT;

            _MergedFaceInfo.Template = MergedFace;
            return _MergedFaceInfo;
        }

        /// <summary>
        /// Unpacks a FaceId 50 record into U-disk structs. It returns null when the record or its
        /// Template is null, and an empty list when the bytes yield no structs.
        /// </summary>
        public static List<Model.StdUDiskModel.FaceTemp> SplitDBFace2StdUFace(FaceTemp MergedFace)
        {
            if (null == MergedFace || null == MergedFace.Template)
            {
                return null;
            }
            List<Model.StdUDiskModel.FaceTemp> _SplitedFaceInfos = new List<Model.StdUDiskModel.FaceTemp>();

            byte[] TemporaryFace;
            Model.StdUDiskModel.FaceTemp _FaceInfo;
            List<Model.StdUDiskModel.FaceTemp> _TemporaryFace = StructureHelper.Bytes2StructList<Model.StdUDiskModel.FaceTemp>(MergedFace.Template);
            if (null != _TemporaryFace && _TemporaryFace.Count > 0)
            {
                for (int index = 0; index < _TemporaryFace.Count; index++)
                {
                    _FaceInfo = _TemporaryFace[index];
                    _FaceInfo.PIN = (ushort)MergedFace.UserId;//面部数据中保存的PIN可能与其本身标记中保存的PIN并不相等
                    if (null != _FaceInfo.Face)
                    {
                        // Trims each template to its declared Size, capped by the buffer length:
                        // Size 1200 with a 2048-byte array gives 1200 bytes, while Size 3000 with
                        // 2048 bytes gives 2048.
                        TemporaryFace = new byte[_FaceInfo.Size <= _FaceInfo.Face.Length ? _FaceInfo.Size : _FaceInfo.Face.Length];
                        Array.Copy(_FaceInfo.Face, TemporaryFace, TemporaryFace.Length);
                        _FaceInfo.Face = TemporaryFace;
                    }
                    _SplitedFaceInfos.Add(_FaceInfo);
                }
            }
            return _SplitedFaceInfos;
        }

        /// <summary>
        /// Delegates to the list version and returns its first entry, or null if there is none.
        /// </summary>
        public static FaceTemp StdUFace2DBFace(Model.StdUDiskModel.FaceTemp UFace)
        {
            List<FaceTemp> _lstData = StdUFace2DBFace(new List<Model.StdUDiskModel.FaceTemp>() { UFace });
            if (null == _lstData||_lstData.Count<=0)
            {
                return null;
            }
            return _lstData[0];
        }

        /// <summary>
        /// Maps each U-disk struct to a new database record with FaceType 1. UserId is filled from
        /// PIN, while Pin is not assigned. Only a null list returns null; an empty list gives an
        /// empty result.
        /// </summary>
        public static List<FaceTemp> StdUFace2DBFace(List<Model.StdUDiskModel.FaceTemp> lstUFace)
        {
            if(null==lstUFace)
            {
                return null;
            }
            FaceTemp _DBUserFace;
            List<FaceTemp> lstData = new List<FaceTemp>();
            for (int i = 0; i < lstUFace.Count; i++)
            {
                Model.StdUDiskModel.FaceTemp _StdUFace = lstUFace[i];
                _DBUserFace = new FaceTemp();
                _DBUserFace.ActiveTime = (int)_StdUFace.ActiveTime;
                _DBUserFace.FaceId = _StdUFace.FaceID;
                _DBUserFace.Reserve = _StdUFace.Reserve;
                _DBUserFace.Size = _StdUFace.Size;
                // The array is assigned by reference, so the new record shares its bytes with the
                // source struct.
                _DBUserFace.Template = _StdUFace.Face;
                _DBUserFace.UserId = _StdUFace.PIN;
                _DBUserFace.Valid = _StdUFace.Valid;
                _DBUserFace.VFCOUNT = (int)_StdUFace.VfCount;
                _DBUserFace.Size = _StdUFace.Size;
                _DBUserFace.FaceType = 1;
                lstData.Add(_DBUserFace);
            }
            return lstData;
        }

        public static List<Model.StdUDiskModel.FaceTemp> DBFace2StdUFace(FaceTemp dbFace)
        {
            if(null==dbFace)
            {
                return null;
            }
            return DBFace2StdUFace(new List<FaceTemp>() { dbFace });
        }

        /// <summary>
        /// Exports database records as U-disk structs. A FaceId 50 record expands into all its
        /// unpacked faces and any other record becomes one struct, so the result can be longer than
        /// the input.
        /// </summary>
        public static List<Model.StdUDiskModel.FaceTemp> DBFace2StdUFace(List<FaceTemp> lstFace)
        {
            if (null == lstFace)
            {
                return null;
            }
            FaceTemp _TemporaryFace;
            Model.StdUDiskModel.FaceTemp _Face;
            List<Model.StdUDiskModel.FaceTemp> lstData = new List<Model.StdUDiskModel.FaceTemp>();
            for (int i = 0; i < lstFace.Count; i++)
            {
                _TemporaryFace = lstFace[i];
                if (_TemporaryFace.FaceId == 50)
                {
                    List<Model.StdUDiskModel.FaceTemp> lstStdUFace = SplitDBFace2StdUFace(_TemporaryFace);
                    if (null != lstStdUFace)
                    {
                        lstData.AddRange(lstStdUFace);
                    }
                    // A packed record whose Template is null contributes nothing to the result.
                    continue;
                }
                _Face = new Model.StdUDiskModel.FaceTemp();
                _Face.ActiveTime = (uint)_TemporaryFace.ActiveTime;
                _Face.FaceID = (byte)_TemporaryFace.FaceId;
                _Face.PIN = (ushort)_TemporaryFace.UserId;
                _Face.Reserve = (ushort)_TemporaryFace.Reserve;
                _Face.Size = (ushort)_TemporaryFace.Size;
                _Face.Valid = (byte)_TemporaryFace.Valid;
                _Face.VfCount = (uint)_TemporaryFace.VFCOUNT;
                _Face.Face = _TemporaryFace.Template;
                lstData.Add(_Face);
            }
            return lstData;
        }

        #region PullSDK
        public static List<Model.PullSDK.ObjFaceTemp> DBFace2PullFace(FaceTemp dbFace)
        {
            if (null == dbFace)
            {
                return null;
            }
            return DBFace2PullFace(new List<FaceTemp>() { dbFace });
        }

        /// <summary>
        /// Exports database records to PullSDK objects, encoding templates as Base64. Packed FaceId
        /// 50 records are unpacked first, and each part becomes its own object. Only a null list
        /// returns null.
        /// </summary>
        public static List<Model.PullSDK.ObjFaceTemp> DBFace2PullFace(List<FaceTemp> lstFace)
        {
            if (null == lstFace)
            {
                return null;
            }
            ushort u16Length;
            FaceTemp _TemporaryFace;
            Model.PullSDK.ObjFaceTemp _Face;
            Model.StdUDiskModel.FaceTemp _StdFace;
            List<Model.PullSDK.ObjFaceTemp> lstData = new List<Model.PullSDK.ObjFaceTemp>();
            for (int i = 0; i < lstFace.Count; i++)
            {
                _TemporaryFace = lstFace[i];
                if (_TemporaryFace.FaceId == 50)
                {
                    List<Model.StdUDiskModel.FaceTemp> lstStdUFace = SplitDBFace2StdUFace(_TemporaryFace);
                    if (null != lstStdUFace)
                    {
                        for (int j = 0; j < lstStdUFace.Count;j++ )
                        {
                            _StdFace = lstStdUFace[j];
                            _Face = new Model.PullSDK.ObjFaceTemp();
                            _Face.FaceID = (int)_StdFace.FaceID;
                            _Face.Valid = (int)_StdFace.Valid;
                            _Face.Size = (int)_StdFace.Size;
                            _Face.ActiveTime = (int)_StdFace.ActiveTime;
                            // Pin comes from the packed record rather than the unpacked struct, so
                            // every part of one record shares it.
                            _Face.Pin = _TemporaryFace.Pin;
                            _Face.Reserved = (int)_StdFace.Reserve;
                            _Face.VfCount = (int)_StdFace.VfCount;
                            _Face.Face = Convert.ToBase64String(_StdFace.Face);
                            u16Length = _StdFace.Size;
                            // The cast to ushort drops bits shifted past 16, which swaps the two
                            // bytes. For example, 0x0C00 (3072) becomes 0x000C (12), while 2000
                            // stays unchanged.
                            if (u16Length > 3000)//为了兼容目前采用UTF8编码时样本出现为0x00的问题,临时处理。。。
                            {
                                u16Length = (ushort)((u16Length >> 8) | (u16Length << 8));
                            }
                            // When the template holds at least that many bytes, both the Base64
                            // text and Size are replaced by the trimmed copy. Otherwise the full
                            // template encoded above is kept with the struct's Size.
                            if (null != _StdFace.Face && _StdFace.Face.Length >= u16Length)
                            {
                                byte[] TemporaryFace = new byte[u16Length];
                                Array.Copy(_StdFace.Face, TemporaryFace, TemporaryFace.Length);
                                _Face.Face = Convert.ToBase64String(TemporaryFace);
                                _Face.Size = (int)u16Length;
                            }
                            lstData.Add(_Face);
                        }
                    }
                }
                else
                {
                    _Face = new Model.PullSDK.ObjFaceTemp();
                    _Face.FaceID = _TemporaryFace.FaceId;
                    _Face.Valid = _TemporaryFace.Valid;
                    _Face.Size = _TemporaryFace.Size;
                    _Face.ActiveTime = _TemporaryFace.ActiveTime;
                    _Face.Pin = _TemporaryFace.Pin;
                    _Face.Reserved = _TemporaryFace.Reserve;
                    _Face.VfCount = _TemporaryFace.VFCOUNT;
                    // A null template gives a null Face string instead of reaching the encoder.
                    _Face.Face = null == _TemporaryFace.Template ? null : Convert.ToBase64String(_TemporaryFace.Template);
                    u16Length = (ushort)_TemporaryFace.Size;
                    if (u16Length > 3000)//为了兼容目前采用UTF8编码时样本出现为0x00的问题,临时处理。。。
                    {
                        u16Length = (ushort)((u16Length >> 8) | (u16Length << 8));
                    }
                    // Only Face is replaced here. Size keeps the record's unswapped value.
                    if (null != _TemporaryFace.Template && _TemporaryFace.Template.Length >= u16Length)
                    {
                        byte[] TemporaryFace = new byte[u16Length];
                        Array.Copy(_TemporaryFace.Template, TemporaryFace, TemporaryFace.Length);
                        _Face.Face = Convert.ToBase64String(TemporaryFace);
                    }
                    lstData.Add(_Face);
                }
            }
            return lstData;
        }

        public static OBMEVAN.Data.Model.FaceTemp PullFace2DBFace(Model.PullSDK.ObjFaceTemp PullFace)
        {
            if (null == PullFace)
            {
                return null;
            }
            List<FaceTemp> _lstData = PullFace2DBFace(new List<Model.PullSDK.ObjFaceTemp>() { PullFace });
            if (null == _lstData || _lstData.Count <= 0)
            {
                return null;
            }
            return _lstData[0];
        }

        /// <summary>
        /// Imports PullSDK objects as database records with FaceType 0 and decodes their Base64
        /// templates. Pin is copied, while UserId is not assigned. Null or empty input gives an
        /// empty list rather than null.
        /// </summary>
        public static List<FaceTemp> PullFace2DBFace(List<Model.PullSDK.ObjFaceTemp> lstPullFace)
        {
            FaceTemp _DBUserFace;
            Model.PullSDK.ObjFaceTemp _PullUserFace;
            List<FaceTemp> lstData = new List<FaceTemp>();
            if (null == lstPullFace || lstPullFace.Count <= 0)
            {
                return lstData;
            }
            for (int i = 0; i < lstPullFace.Count; i++)
            {
                _PullUserFace = lstPullFace[i];
                _DBUserFace = new FaceTemp();
                _DBUserFace.ActiveTime = _PullUserFace.ActiveTime;
                _DBUserFace.FaceId = _PullUserFace.FaceID;
                _DBUserFace.FaceType = 0;
                _DBUserFace.Pin = _PullUserFace.Pin;
                _DBUserFace.Reserve = _PullUserFace.Reserved;
                _DBUserFace.Size = _PullUserFace.Size;
                // Convert.FromBase64String throws FormatException on malformed text, which stops
                // the whole list conversion.
                _DBUserFace.Template = null == _PullUserFace.Face ? null : Convert.FromBase64String(_PullUserFace.Face);
                _DBUserFace.Valid = _PullUserFace.Valid;
                _DBUserFace.VFCOUNT = _PullUserFace.VfCount;
                lstData.Add(_DBUserFace);
            }
            return lstData;
        }
        #endregion
    }
}
