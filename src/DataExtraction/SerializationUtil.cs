/*
 * Provides lenient readers over SerializationInfo for deserialization code, plus a read-only
 * transaction wrapper and two event-argument classes. Each SerializationUtil reader calls the
 * matching SerializationInfo method inside a try block and, when SerializationException is thrown,
 * returns a fixed fallback instead. The TryGetValue overloads report whether a read worked and
 * otherwise keep the caller's value. ReadOnlyTransaction starts a database transaction in Init,
 * opens objects for read through it, and commits and disposes it in Commit, which Init and Dispose
 * both call. The CombineMode argument classes carry an old and a new mode, and the Changing class
 * adds a cancel flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace EvnoTec.ZaldeLix.DataExtraction
{
    /// <summary>
    /// Readers for SerializationInfo entries that swallow SerializationException for a missing name
    /// and return a default instead, so older saved settings without newer fields still load.
    /// </summary>
    public class SerializationUtil
    {
        /// <summary>
        /// Set once in the static constructor; no reader below uses it.
        /// </summary>
        private static string szCaughtSerializationException;

        static SerializationUtil()
        {
            szCaughtSerializationException = "SerializationUtil caught & handled Serialization Exception\r\n";
        }

        /// <summary>
        /// A missing entry gives false, which matches a stored false, so the result alone cannot
        /// tell them apart; the bool TryGetValue overload can. The U1 attribute only fixes a
        /// one-byte layout when the value crosses to native code.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool GetBoolean(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            bool result;
            try
            {
                // Returns the stored value directly; the result variable is only used on the
                // exception path.
                return info.GetBoolean(name);
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// A missing entry gives 0. Only SerializationException is caught, so any other exception
        /// from the read, such as a failed conversion of the stored value, reaches the caller. The
        /// same holds for every reader in this class.
        /// </summary>
        public static byte GetByte(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            byte result;
            try
            {
                return info.GetByte(name);
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// A missing entry gives the null character. The U2 attribute marshals the result as a
        /// two-byte value for native callers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U2)]
        public static char GetChar(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            char result;
            try
            {
                return (char)info.GetChar(name);
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                result = '\0';
            }
            return result;
        }

        /// <summary>
        /// The fallback cannot be told apart from a real stored date. The DateTime TryGetValue
        /// overload lets a caller keep a fixed default instead.
        /// </summary>
        public static DateTime GetDateTime(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            DateTime result;
            try
            {
                return info.GetDateTime(name);
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                // A missing date falls back to the current local time, so two reads of the same
                // absent entry can return different values.
                result = DateTime.Now;
            }
            return result;
        }

        /// <summary>
        /// A missing entry yields 0m.
        /// </summary>
        public static decimal GetDecimal(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            decimal result;
            try
            {
                return info.GetDecimal(name);
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                result = 0m;
            }
            return result;
        }

        /// <summary>
        /// A missing entry gives 0.0, while GetSingle gives 15f, so moving a field between float
        /// and double changes what an absent entry reads as.
        /// </summary>
        public static double GetDouble(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            double result;
            try
            {
                return info.GetDouble(name);
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                result = 0.0;
            }
            return result;
        }

        /// <summary>
        /// A missing entry gives 0. When a different numeric type was stored, SerializationInfo
        /// converts it, and a value outside short's range makes that conversion throw an exception
        /// not caught here.
        /// </summary>
        public static short GetInt16(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            short result;
            try
            {
                return info.GetInt16(name);
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Example: with no entry named Count, GetInt32("Count", info) throws inside
        /// SerializationInfo, the catch sets result to 0, and 0 is returned.
        /// </summary>
        public static int GetInt32(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            int result;
            try
            {
                return info.GetInt32(name);
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Same zero fallback as the other integer readers, here as 0L.
        /// </summary>
        public static long GetInt64(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            long result;
            try
            {
                return info.GetInt64(name);
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                result = 0L;
            }
            return result;
        }

        /// <summary>
        /// A missing entry gives 0 for the signed byte as well.
        /// </summary>
        public static sbyte GetSByte(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            sbyte result;
            try
            {
                return info.GetSByte(name);
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                result = 0;
            }
            return result;
        }

        public static float GetSingle(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            float result;
            try
            {
                return info.GetSingle(name);
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                // A missing single-precision value falls back to 15, not 0 like the other numeric
                // readers, so callers get 15f when the name is absent.
                result = 15f;
            }
            return result;
        }

        public static string GetString(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            string result;
            try
            {
                return info.GetString(name);
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                result = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// The unsigned readers fall back to 0 just like the signed ones.
        /// </summary>
        public static ushort GetUInt16(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            ushort result;
            try
            {
                return info.GetUInt16(name);
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// A missing entry gives 0u.
        /// </summary>
        public static uint GetUInt32(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            uint result;
            try
            {
                return info.GetUInt32(name);
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                result = 0u;
            }
            return result;
        }

        /// <summary>
        /// A missing entry gives 0uL.
        /// </summary>
        public static ulong GetUInt64(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            ulong result;
            try
            {
                return info.GetUInt64(name);
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                result = 0uL;
            }
            return result;
        }

        /// <summary>
        /// type is passed straight to SerializationInfo.GetValue, which converts the stored value
        /// to that type when the two differ.
        /// </summary>
        public static object GetValue(string name, Type type, System.Runtime.Serialization.SerializationInfo info)
        {
            // Stays null when the entry is missing, so callers receive null for any type,
            // including value types.
            object result = null;
            try
            {
                result = info.GetValue(name, type);
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            return result;
        }

        /// <summary>
        /// The TryGetValue overloads leave Val unchanged when the entry is missing, so a caller's
        /// preset default survives; the return value tells whether a stored value was read.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool TryGetValue(string name, ref ulong Val, System.Runtime.Serialization.SerializationInfo info)
        {
            bool result;
            try
            {
                // Val is assigned only after GetUInt64 succeeds, so a failed read never partly
                // overwrites it.
                Val = info.GetUInt64(name);
                result = true;
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Same contract as the ulong overload: true with Val replaced, or false with Val left as
        /// it was.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool TryGetValue(string name, ref uint Val, System.Runtime.Serialization.SerializationInfo info)
        {
            bool result;
            try
            {
                Val = info.GetUInt32(name);
                result = true;
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// A missing ushort entry returns false and leaves Val alone.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool TryGetValue(string name, ref ushort Val, System.Runtime.Serialization.SerializationInfo info)
        {
            bool result;
            try
            {
                Val = info.GetUInt16(name);
                result = true;
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Val can become null when a null string was stored, and the call still returns true, so a
        /// true result does not promise a non-null string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool TryGetValue(string name, ref string Val, System.Runtime.Serialization.SerializationInfo info)
        {
            bool result;
            try
            {
                Val = info.GetString(name);
                result = true;
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Unlike GetSingle, a missing entry leaves Val alone rather than producing 15f.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool TryGetValue(string name, ref float Val, System.Runtime.Serialization.SerializationInfo info)
        {
            bool result;
            try
            {
                Val = info.GetSingle(name);
                result = true;
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// The sbyte overload follows the same rule: on a missing entry Val keeps its value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool TryGetValue(string name, ref sbyte Val, System.Runtime.Serialization.SerializationInfo info)
        {
            bool result;
            try
            {
                Val = info.GetSByte(name);
                result = true;
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// A missing long entry returns false with Val unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool TryGetValue(string name, ref long Val, System.Runtime.Serialization.SerializationInfo info)
        {
            bool result;
            try
            {
                Val = info.GetInt64(name);
                result = true;
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Example: with n preset to 7 and no entry, TryGetValue("n", ref n, info) returns false
        /// and n stays 7. With a stored 3, it returns true and n becomes 3.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool TryGetValue(string name, ref int Val, System.Runtime.Serialization.SerializationInfo info)
        {
            bool result;
            try
            {
                Val = info.GetInt32(name);
                result = true;
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// A missing short entry returns false with Val unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool TryGetValue(string name, ref short Val, System.Runtime.Serialization.SerializationInfo info)
        {
            bool result;
            try
            {
                Val = info.GetInt16(name);
                result = true;
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// For doubles, the caller's preset value is the only fallback, since nothing is assigned
        /// on failure.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool TryGetValue(string name, ref double Val, System.Runtime.Serialization.SerializationInfo info)
        {
            bool result;
            try
            {
                Val = info.GetDouble(name);
                result = true;
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// A missing decimal entry returns false with Val unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool TryGetValue(string name, ref decimal Val, System.Runtime.Serialization.SerializationInfo info)
        {
            bool result;
            try
            {
                Val = info.GetDecimal(name);
                result = true;
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Unlike GetDateTime, a missing entry leaves Val as the caller set it instead of using the
        /// current time.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool TryGetValue(string name, ref DateTime Val, System.Runtime.Serialization.SerializationInfo info)
        {
            bool result;
            try
            {
                Val = info.GetDateTime(name);
                result = true;
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// A missing char entry leaves Val as it was rather than setting the null character.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool TryGetValue(string name, ref char Val, System.Runtime.Serialization.SerializationInfo info)
        {
            bool result;
            try
            {
                Val = info.GetChar(name);
                result = true;
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// A missing byte entry returns false with Val unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool TryGetValue(string name, ref byte Val, System.Runtime.Serialization.SerializationInfo info)
        {
            bool result;
            try
            {
                Val = info.GetByte(name);
                result = true;
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// This is the only way to tell a missing bool from a stored false, since GetBoolean
        /// returns false for both.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool TryGetValue(string name, ref bool Val, System.Runtime.Serialization.SerializationInfo info)
        {
            bool result;
            try
            {
                Val = info.GetBoolean(name);
                result = true;
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                result = false;
            }
            return result;
        }

        public static FormatInfo GetFormatInfo(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            object result = null;
            try
            {
                result = info.GetValue(name, typeof(FormatInfo));
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            // Reference-type results come back as null when the entry is missing; callers of this
            // and the similar readers below must check for null.
            return (FormatInfo)result;
        }

        public static DxColumnFlags GetColumnFlags(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            object result = null;
            try
            {
                result = info.GetValue(name, typeof(DxColumnFlags));
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            // A missing entry leaves result null, and the type's default is returned instead.
            return result == null ? default(DxColumnFlags) : (DxColumnFlags)result;
        }

        /// <summary>
        /// The stored settings object is returned through its interface type, or null when the
        /// entry is missing.
        /// </summary>
        public static IDxDrawingDataExtractorSettings GetDrawingDataExtractorSettings(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            object result = null;
            try
            {
                result = info.GetValue(name, typeof(IDxDrawingDataExtractorSettings));
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            return (IDxDrawingDataExtractorSettings)result;
        }

        /// <summary>
        /// A missing file list gives null.
        /// </summary>
        public static IDxFileList GetFileList(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            object result = null;
            try
            {
                result = info.GetValue(name, typeof(IDxFileList));
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            return (IDxFileList)result;
        }

        /// <summary>
        /// A missing list comes back as null, not an empty list, so callers must test it before
        /// iterating.
        /// </summary>
        public static List<IDxTypeDescriptor> GetTypeDescriptorList(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            object result = null;
            try
            {
                result = info.GetValue(name, typeof(List<IDxTypeDescriptor>));
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            return (List<IDxTypeDescriptor>)result;
        }

        /// <summary>
        /// As with the other list readers, an absent entry gives null rather than an empty
        /// List&lt;int&gt;.
        /// </summary>
        public static List<int> GetInt32List(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            object result = null;
            try
            {
                result = info.GetValue(name, typeof(List<int>));
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            return (List<int>)result;
        }

        /// <summary>
        /// A missing entry gives a null Hashtable.
        /// </summary>
        public static System.Collections.Hashtable GetHashtable(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            object result = null;
            try
            {
                result = info.GetValue(name, typeof(System.Collections.Hashtable));
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            return (System.Collections.Hashtable)result;
        }

        /// <summary>
        /// A missing extractor entry gives null.
        /// </summary>
        public static IDxDrawingDataExtractor GetDrawingDataExtractor(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            object result = null;
            try
            {
                result = info.GetValue(name, typeof(IDxDrawingDataExtractor));
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            return (IDxDrawingDataExtractor)result;
        }

        /// <summary>
        /// Reads through the IDxReport interface type; GetReport reads the same kind of entry
        /// through the DxReport class.
        /// </summary>
        public static IDxReport GetIDxReport(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            object result = null;
            try
            {
                result = info.GetValue(name, typeof(IDxReport));
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            return (IDxReport)result;
        }

        /// <summary>
        /// A missing entry gives null output settings.
        /// </summary>
        public static IDxOutputSettings GetOutputSettings(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            object result = null;
            try
            {
                result = info.GetValue(name, typeof(IDxOutputSettings));
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            return (IDxOutputSettings)result;
        }

        /// <summary>
        /// A missing entry gives null wizard settings.
        /// </summary>
        public static WizardSettings GetWizardSettings(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            object result = null;
            try
            {
                result = info.GetValue(name, typeof(WizardSettings));
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            return (WizardSettings)result;
        }

        /// <summary>
        /// A missing folder dictionary gives null, not an empty dictionary.
        /// </summary>
        public static Dictionary<string, IDxFolder> GetFolderDictionary(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            object result = null;
            try
            {
                result = info.GetValue(name, typeof(Dictionary<string, IDxFolder>));
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            return (Dictionary<string, IDxFolder>)result;
        }

        /// <summary>
        /// A missing file-reference dictionary gives null.
        /// </summary>
        public static Dictionary<string, IDxFileReference> GetFileReferenceDictionary(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            object result = null;
            try
            {
                result = info.GetValue(name, typeof(Dictionary<string, IDxFileReference>));
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            return (Dictionary<string, IDxFileReference>)result;
        }

        /// <summary>
        /// A missing single file reference gives null.
        /// </summary>
        public static IDxFileReference GetIDxFileReference(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            object result = null;
            try
            {
                result = info.GetValue(name, typeof(IDxFileReference));
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            return (IDxFileReference)result;
        }

        /// <summary>
        /// A missing file-reference list gives null.
        /// </summary>
        public static List<IDxFileReference> GetFileReferenceList(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            object result = null;
            try
            {
                result = info.GetValue(name, typeof(List<IDxFileReference>));
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            return (List<IDxFileReference>)result;
        }

        public static AdoOutput.OutputType GetOutputType(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            object result = null;
            try
            {
                result = info.GetValue(name, typeof(AdoOutput.OutputType));
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            // A missing entry leaves result null, and the enum's default is returned instead.
            return result == null ? default(AdoOutput.OutputType) : (AdoOutput.OutputType)result;
        }

        /// <summary>
        /// Gives the same result as GetBoolean for a stored bool, but reads through GetValue with
        /// typeof(bool), so SerializationInfo's converter handles a stored value of another type.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool GetBool(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            object result = null;
            try
            {
                result = info.GetValue(name, typeof(bool));
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            // A missing entry leaves result null, and like GetBoolean this falls back to false.
            return result == null ? false : (bool)result;
        }

        public static EvnoTec.ZaldeLix.DatabaseServices.UnitType GetUnitType(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            object result = null;
            try
            {
                result = info.GetValue(name, typeof(EvnoTec.ZaldeLix.DatabaseServices.UnitType));
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            // A missing entry leaves result null, and the enum's default is returned instead.
            return result == null ? default(EvnoTec.ZaldeLix.DatabaseServices.UnitType) : (EvnoTec.ZaldeLix.DatabaseServices.UnitType)result;
        }

        /// <summary>
        /// A missing column list gives null.
        /// </summary>
        public static List<IDxColumn2> GetColumnList(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            object result = null;
            try
            {
                result = info.GetValue(name, typeof(List<IDxColumn2>));
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            return (List<IDxColumn2>)result;
        }

        /// <summary>
        /// A missing merge-setting list gives null.
        /// </summary>
        public static List<MergeSetting> GetMergeSettingList(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            object result = null;
            try
            {
                result = info.GetValue(name, typeof(List<MergeSetting>));
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            return (List<MergeSetting>)result;
        }

        /// <summary>
        /// A missing type list gives null.
        /// </summary>
        public static List<Type> GetTypeList(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            object result = null;
            try
            {
                result = info.GetValue(name, typeof(List<Type>));
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            return (List<Type>)result;
        }

        /// <summary>
        /// A missing DataTable entry gives null rather than an empty table.
        /// </summary>
        public static System.Data.DataTable GetDataTable(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            object result = null;
            try
            {
                result = info.GetValue(name, typeof(System.Data.DataTable));
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            return (System.Data.DataTable)result;
        }

        /// <summary>
        /// A missing property dictionary gives null.
        /// </summary>
        public static Dictionary<string, IDxPropertyDescriptor> GetPropertyDictionary(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            object result = null;
            try
            {
                result = info.GetValue(name, typeof(Dictionary<string, IDxPropertyDescriptor>));
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            return (Dictionary<string, IDxPropertyDescriptor>)result;
        }

        /// <summary>
        /// A missing string list gives null.
        /// </summary>
        public static List<string> GetStringList(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            object result = null;
            try
            {
                result = info.GetValue(name, typeof(List<string>));
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            return (List<string>)result;
        }

        /// <summary>
        /// Reads through the DxReport class type; a missing entry gives null.
        /// </summary>
        public static DxReport GetReport(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            object result = null;
            try
            {
                result = info.GetValue(name, typeof(DxReport));
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            return (DxReport)result;
        }

        /// <summary>
        /// Reads an entry as T; a missing entry gives T's default.
        /// </summary>
        public static T GetValue<T>(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            object result = null;
            try
            {
                result = info.GetValue(name, typeof(T));
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            // Example: for T = int with a missing entry, result stays null and 0 is returned; for
            // T = string, null is returned. A stored null also yields default(T), so a value type
            // is never unboxed from null here.
            return result == null ? default(T) : (T)result;
        }

        public static Dictionary<TKey, TValue> GetGenericDictionary<TKey, TValue>(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            // Dictionary is a reference type, so a missing entry gives null, not an empty
            // dictionary.
            return GetValue<Dictionary<TKey, TValue>>(name, info);
        }

        /// <summary>
        /// Like GetUnitType, a missing entry gives the type's default.
        /// </summary>
        public static T GetEnum<T>(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            // T has no enum constraint, so any type is accepted and read exactly as GetValue<T>
            // reads it.
            return GetValue<T>(name, info);
        }

        /// <summary>
        /// A flags value stored as an enum or an integer, as an integer; 0 when the entry is
        /// missing.
        /// </summary>
        public static int GetFlagsValue(string name, System.Runtime.Serialization.SerializationInfo info)
        {
            object result = null;
            try
            {
                // Reading as object returns the stored value as it is, with no conversion inside
                // the try block.
                result = info.GetValue(name, typeof(object));
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            // The conversion runs outside the try block, so a value that cannot be converted, or
            // one outside int's range such as a stored long of 5000000000, throws to the caller.
            // Example: a stored enum whose value is 6 yields 6.
            return result == null ? 0 : Convert.ToInt32(result, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Wraps a database transaction used only for reading; disposing it commits and releases the
    /// transaction, so use it in a using block.
    /// </summary>
    public class ReadOnlyTransaction : IDisposable
    {
        /// <summary>
        /// The live transaction, or null before Init, after Commit and after disposal; every member
        /// tests it for null.
        /// </summary>
        protected EvnoTec.ZaldeLix.DatabaseServices.Transaction m_trans;

        /// <summary>
        /// Starts the transaction immediately; the parameterless constructor needs a later Init
        /// call before GetObject returns anything.
        /// </summary>
        public ReadOnlyTransaction(EvnoTec.ZaldeLix.DatabaseServices.Database db)
        {
            // Init's return value is dropped here, so the constructor never reports a missing
            // transaction; check Transaction for null instead.
            Init(db);
        }

        /// <summary>
        /// Leaves m_trans null until Init is called.
        /// </summary>
        public ReadOnlyTransaction()
        {
        }

        private void CloseTransaction()
        {
            // Closing always commits, so even a read-only use ends with Commit rather than Abort;
            // nothing opened for read is expected to be changed.
            Commit();
        }

        /// <summary>
        /// openErased is passed to the transaction unchanged.
        /// </summary>
        public virtual EvnoTec.ZaldeLix.DatabaseServices.DBObject GetObject(EvnoTec.ZaldeLix.DatabaseServices.ObjectId objid, [MarshalAs(UnmanagedType.U1)] bool openErased)
        {
            // Before Init, or after disposal, there is no transaction, so every lookup returns
            // null instead of throwing.
            if (m_trans == null)
            {
                return null;
            }
            EvnoTec.ZaldeLix.DatabaseServices.DBObject result = null;
            try
            {
                // Objects are always opened ForRead; any change made to them would still be
                // committed when this wrapper closes.
                result = m_trans.GetObject(objid, EvnoTec.ZaldeLix.DatabaseServices.OpenMode.ForRead, openErased);
            }
            catch (EvnoTec.ZaldeLix.Runtime.Exception ex)
            {
                // An erased object only yields null here when openErased is false; every other
                // ZaldeLix error is rethrown to the caller.
                if (ex.ErrorStatus != EvnoTec.ZaldeLix.Runtime.ErrorStatus.WasErased)
                {
                    // Rethrowing with throw ex resets the stack trace to this line, so the
                    // original failure point is lost in logs.
                    throw ex;
                }
            }
            // Null here means either that no transaction was held or that the WasErased error was
            // caught.
            return result;
        }

        public virtual EvnoTec.ZaldeLix.DatabaseServices.DBObject GetObject(EvnoTec.ZaldeLix.DatabaseServices.ObjectId objid)
        {
            // Erased objects are skipped by default and come back as null.
            return GetObject(objid, false);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool Init(EvnoTec.ZaldeLix.DatabaseServices.Database db)
        {
            // Commits and disposes any transaction already held before starting a new one, so
            // calling Init twice never leaves the first transaction open.
            Commit();
            // A null db throws here, after any old transaction has already been committed by the
            // call above.
            m_trans = db.TransactionManager.StartTransaction();
            // Returns false only when the transaction manager gives back no transaction; GetObject
            // then returns null for every id.
            return m_trans != null;
        }

        /// <summary>
        /// This method is virtual, and both Init and the dispose path call it, so an override
        /// changes how a transaction ends in both places.
        /// </summary>
        protected virtual void Commit()
        {
            if (m_trans != null)
            {
                // The transaction is committed before it is disposed, and both steps run on the
                // same transaction object.
                m_trans.Commit();
                m_trans.Dispose();
                // Clearing the field makes Commit safe to call again, so Dispose after Init, or
                // repeated Dispose, does nothing more.
                m_trans = null;
            }
        }

        /// <summary>
        /// Exposes the transaction that the wrapper still owns. It is ended by the wrapper's Commit
        /// or Dispose and reads as null afterwards.
        /// </summary>
        public virtual EvnoTec.ZaldeLix.DatabaseServices.Transaction Transaction
        {
            get
            {
                return m_trans;
            }
        }

        /// <summary>
        /// Only the explicit Dispose path commits; there is no finalizer, so a wrapper that is
        /// never disposed leaves its transaction open.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // A derived override should pass the same flag to this base method, or the transaction
            // will not be committed.
            if (A_0)
            {
                CloseTransaction();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // With no finalizer declared here, this matters only for a derived type that adds one.
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Carries the merge mode before and after a change; both values are fixed at construction and
    /// cannot be changed by handlers.
    /// </summary>
    internal class CombineModeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Both modes are set once by the constructor and exposed only through getters.
        /// </summary>
        private DxCombineMode m_oldMode;
        private DxCombineMode m_newMode;

        /// <summary>
        /// Nothing checks that the two modes differ, so equal old and new values pass through
        /// unchanged.
        /// </summary>
        public CombineModeChangedEventArgs(DxCombineMode oldMode, DxCombineMode newMode)
        {
            m_oldMode = oldMode;
            m_newMode = newMode;
        }

        public DxCombineMode OldMode
        {
            get
            {
                return m_oldMode;
            }
        }

        public DxCombineMode NewMode
        {
            get
            {
                return m_newMode;
            }
        }
    }

    /// <summary>
    /// Raised before the mode changes; any handler may set Cancel to stop the change, and the
    /// raising code reads it after all handlers have run.
    /// </summary>
    internal class CombineModeChangingEventArgs : CombineModeChangedEventArgs
    {
        /// <summary>
        /// Because this class derives from the Changed arguments, OldMode and NewMode read the same
        /// way before and after the change.
        /// </summary>
        private bool m_bCancel;

        public CombineModeChangingEventArgs(DxCombineMode oldMode, DxCombineMode newMode) : base(oldMode, newMode)
        {
            // Starts as not cancelled, so the change goes ahead unless some handler opts out.
            m_bCancel = false;
        }

        public bool Cancel
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_bCancel;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // A later handler can set this back to false and undo an earlier handler's
                // cancellation.
                m_bCancel = value;
            }
        }
    }
}
