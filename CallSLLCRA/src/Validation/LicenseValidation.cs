/*
 * Validates a license key through a native library packed into this assembly. ValidateKey extracts
 * that library to the temp folder, loads it, and hands the key to its exported SSFUN6 routine
 * through IsValidKey. The result is accepted only when the call passes tick-count and checksum
 * checks twice. Afterwards the library is freed and the extracted file deleted. The module handle
 * is held in a static field, so Prepare must run before IsValidKey and CleanUp after it.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using System.Reflection;

namespace Validation
{
    public class LicenseValidation : IDisposable
    {
        #region Properties
        /// <summary>
        /// Fixed temp path shared by extraction, loading and deletion, so every caller overwrites
        /// the same file.
        /// </summary>
        static string sslicinsDllLocation = Path.Combine(Path.GetTempPath(), "SSLICINS.dll");
        #endregion //variables

        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        static extern IntPtr LoadLibrary(string lpLibFileName);

        [DllImport("kernel32", SetLastError = true)]
        static extern bool FreeLibrary(IntPtr hModule);

        [DllImport("kernel32.dll")]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);

        /// <summary>
        /// Module handle set by Prepare and used by IsValidKey and CleanUp.
        /// </summary>
        static IntPtr pDll;

        private static void Prepare()
        {
            ExtractFile();
            pDll = LoadLibrary(sslicinsDllLocation);
        }

        /// <summary>
        /// Copies the embedded resource byte for byte into the temp file, replacing any earlier
        /// copy.
        /// </summary>
        private static void ExtractFile()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            Stream resFilestream = assembly.GetManifestResourceStream("CyviVex.Resources.SSLICINS.dll");
            if (resFilestream != null)
            {
                Byte[] fileData = new Byte[resFilestream.Length];
                resFilestream.Read(fileData, 0, fileData.Length);
                resFilestream.Close();

                File.WriteAllBytes(sslicinsDllLocation, fileData);
            }
            else
            {
                throw new FileNotFoundException("Could not find the embedded file SSLICINS.dll");
            }
        }

        

        #region DLL Members

        [DllImport("kernel32.dll")]
        static extern uint GetTickCount();

        [DllImport("kernel32.dll")]
        static extern UInt64 SetEvent(uint EVENT_RSLT);

        #endregion // DLL members

        #region Public Methods

        /// <summary>
        /// Returns the two-character product code when the key validates, otherwise an empty
        /// string.
        /// </summary>
        public static string ValidateKey(string key)
        {
            string returnVal = string.Empty;

            Prepare();

            // Dashes and outer whitespace are removed first, so "AB-12-CDEF" becomes "AB12CDEF",
            // giving product code "AB" and version "12". A key with fewer than four characters
            // after this step makes Substring throw.
            key = key.Trim().Replace("-", string.Empty);


            StringBuilder sb_key = new StringBuilder(key);
            StringBuilder sb_product_code = new StringBuilder(key.Substring(0, 2));
            StringBuilder sb_version = new StringBuilder(key.Substring(2, 2));


            if ((IsValidKey(sb_key, sb_product_code, sb_version) == true))
            {
                returnVal = sb_product_code.ToString();
            }

            // Short pause before the library is freed and its file deleted.
            System.Threading.Thread.Sleep(100);
            CleanUp();
            return returnVal;
        }

        #region Helpers

        /// <summary>
        /// Calls the exported routine with function 1 and then function 2. Each reply must pass the
        /// same three checks before the next step.
        /// </summary>
        private static bool IsValidKey(StringBuilder key, StringBuilder prod_code, StringBuilder version_num)
        {
            // If the export is not found, GetProcAddress returns zero and
            // GetDelegateForFunctionPointer throws.
            IntPtr procAddress = GetProcAddress(pDll, "SSFUN6");
            SSFUN6 SSFUN6proc = (SSFUN6)Marshal.GetDelegateForFunctionPointer(
                                procAddress, typeof(SSFUN6));

            short function;
            uint start_tick;
            uint END_TICK = 0;
            uint TICK_CK_SUM;
            uint EVENT1 = 0;
            uint EVENT2 = 0;
            uint EVENT3 = 0;
            uint EVENT4 = 0;
            uint tick_check;

            uint tickCount = GetTickCount();
            // Integer division throughout: a tick count of 9000 gives start_tick 1000 and
            // TICK_CK_SUM 1000 / 21 * 5 = 235.
            start_tick = (tickCount / 9);
            TICK_CK_SUM = (start_tick / 21 * 5);

            // Upper bound of the accepted END_TICK window. With start_tick 1000 this is 1501, and
            // unchecked lets the sum wrap instead of throwing.
            uint end = unchecked (start_tick + 501);
            function = 1;
            uint result = SSFUN6proc(function, key, prod_code, version_num, ref start_tick, ref END_TICK, ref TICK_CK_SUM, ref EVENT1, ref EVENT2, ref EVENT3, ref EVENT4);
            // The routine writes END_TICK back, and it must fall in the half-open window
            // [start_tick, end).
            if (END_TICK >= start_tick && END_TICK < end)
            {

                tick_check = (END_TICK / 21 * 5);
                // TICK_CK_SUM, as written back by the routine, must equal the same formula applied
                // to END_TICK.
                if (TICK_CK_SUM == tick_check)
                {
                    tick_check = (END_TICK / 273);
                    // The return value must equal END_TICK divided by 273.
                    if (result == tick_check)
                    {
                        uint sum_events = unchecked ((uint)(EVENT1 + EVENT2 + EVENT4 + (EVENT3 / 2)));

                        SetEvent(sum_events);

                        // The second call runs only when the combined event values are nonzero.
                        if (sum_events != 0)
                        {
                            // Fresh tick values are computed so the second call is checked against
                            // its own window.
                            tickCount = GetTickCount();
                            start_tick = (tickCount / 9);
                            TICK_CK_SUM = (start_tick / 21 * 5);
                            end = unchecked (start_tick + 501);

                            function = 2;
                            uint second_result = SSFUN6proc(function,
                                         key, prod_code, version_num, ref start_tick,
                                         ref END_TICK, ref TICK_CK_SUM, ref EVENT1,
                                         ref EVENT2, ref EVENT3, ref EVENT4);
                            // The window is recomputed from start_tick as the second call left it.
                            end = unchecked (start_tick + 501);
                            if (END_TICK >= start_tick && END_TICK < end)
                            {
                                tick_check = (END_TICK / 21 * 5);
                                if (TICK_CK_SUM == tick_check)
                                {
                                    tick_check = (END_TICK / 273);
                                    if (second_result == tick_check)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }


                    }
                }
            }
            return false;
        }

        #endregion

        #endregion //Public Methods


        #region Function Pointer
        /// <summary>
        /// Cdecl signature of the export. The three strings are passed as ANSI pointers, and the
        /// seven counters are read back by reference.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        delegate UInt32 SSFUN6(
        short function,
        [MarshalAs(UnmanagedType.LPStr)]
	        StringBuilder serialnum,
        [MarshalAs(UnmanagedType.LPStr)]
            StringBuilder prod_code,
        [MarshalAs(UnmanagedType.LPStr)]
            StringBuilder version_num,
        ref UInt32 start_tick,
        ref UInt32 END_TICK,
        ref UInt32 TICK_CK_SUM,
        ref UInt32 EVENT1,
        ref UInt32 EVENT2,
        ref UInt32 EVENT3,
        ref UInt32 EVENT4
        );
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Clears the shared static state, so it affects any other user of the same module handle
        /// or temp file.
        /// </summary>
        private static void CleanUp()
        {
            // Free the loaded library and delete the extracted file.
            FreeLibrary(pDll);
            File.Delete(sslicinsDllLocation);
        }

        /// <summary>
        /// Frees the loaded validation library and deletes the extracted file from the temp folder.
        /// </summary>
        public void Dispose()
        {
            CleanUp();
        }

        #endregion
    }
}
