/*
 * Builds a text table of the stations in a bus topology, one row per station that has a device
 * name, and returns the column widths. The two short overloads forward to the three-argument form
 * with table set to true. When table is true, the loop-out state is refreshed and the row gets the
 * kana name, the product-type suffix and the IP address; otherwise those cells are empty. Cells
 * are collected row by row in a flat list, widths grow to fit the longest cell, and unless test is
 * set each cell is right-aligned to its column's end position.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using PLCDriver;

namespace BusNavHwEdit
{
    public class CRS485ProCtr
    {
        #region Definition
        protected CBusTopology Topology;
        #endregion

        #region Definition of Lifecycle
        public CRS485ProCtr(CBusTopology topologie)
        {
            InitArgs(topologie);
        }
        public void InitArgs(CBusTopology topologie)
        {
            Topology = topologie;
        }
        #endregion

        #region Definition of Member functions
        /// <summary>
        /// Same as the three-argument form with table true and test false.
        /// </summary>
        public int[] CreateDeviceTable(out string[] as_str)
        {
            int[] work = CreateDeviceTable(out as_str, false);
            return work;
        }
        /// <summary>
        /// Setting test leaves the cells unpadded.
        /// </summary>
        public int[] CreateDeviceTable(out string[] as_str, bool test)
        {
            int[] work = CreateDeviceTable(out as_str, true, test);
            return work;
        }
        /// <summary>
        /// Returns null and sets as_str to null when no topology is set. Otherwise as_str has K_MAX
        /// cells per listed station in row order, without the header row. The returned array has
        /// one width per column plus a zero entry for K_MAX.
        /// </summary>
        public int[] CreateDeviceTable(out string[] as_str, bool table, bool test)
        {
            if (Topology == null)
            {
                as_str = null;
                return null;
            }
            string[] text = new string[13];
            text[0] = "Station No";
            text[1] = "Device Name";
            text[2] = "Device Name KANA";
            text[3] = "Vendor Code";
            text[4] = "Vendor Name";
            text[5] = "Device Code";
            text[6] = "Product Name";
            text[7] = "Model Code";
            text[8] = "Firmware Version";
            text[9] = "Manufacturing Serial Number";
            // With table false, the last three headers are empty, so those widths start at zero
            // and the empty data cells widen them to one.
            if (table)
            {
                text[10] = "IPアドレス";
                text[11] = "MACアドレス";
                text[12] = "MACアドレスVendor";
            }
            else
            {
                text[10] = "";
                text[11] = "";
                text[12] = "";
            }

            int[] width = new int[Enum.GetValues(typeof(ColumnId)).Length];
            for (int i = 0; i < (int)ColumnId.K_MAX; ++i)
            {
                width[i] = text[i].Length;
            }
            int count = 0;
            // One cells array is reused for every station; rows.Add stores the current strings, so
            // overwriting cols for the next station leaves earlier rows unchanged.
            string[] cols = new string[(int)ColumnId.K_MAX];
            List<string> rows = new List<string>();
            foreach (CBusStation station in Topology.GetStationList())
            {
                // 現態での折り返し情報を取得
                if (table)
                    station.AmLoopOut = station.IsLoopOut;

                if (station.DeviceName != null)
                {
                    cols[(int)ColumnId.STATION_NO] = String.Format("{0}", station.StationNo);
                    cols[(int)ColumnId.DEVICE_NAME] = station.DeviceName;
                    if (table)
                        cols[(int)ColumnId.DEVICE_NAME_KANA] = station.DeviceNameKana;
                    else
                        cols[(int)ColumnId.DEVICE_NAME_KANA] = "";
                    cols[(int)ColumnId.VENDOR_CODE] = String.Format("{0}", station.VendorId);
                    cols[(int)ColumnId.VENDOR_NAME] = station.MelsecGetVendorName();
                    int work = station.ProductType;
                    // type stays null for other product types; C# concatenation treats null as
                    // empty, so the product name then only gains a trailing space.
                    string type = null;
                    // 製品種別
                    switch (work)
                    {
                        case 0x01:	// 01：局構成ファイル指定(MsfFile属性に相対パスを記載)
                            type += "局構成ファイル指定:";
                            type += station.MsfFile;
                            break;
                        case 0x11:	// 11：局構成ファイルを使用せず、固有情報指定(M4=2bit目が立っていない）
                            type += "局構成ファイルを使用せず、固有情報指定 ";
                            break;
                        case 0x12:	// 12：局構成ファイルを使用せず、固定値指定
                            type += "局構成ファイルを使用せず、固定値指定 ";
                            break;
                        default:	// それ以外
                            break;
                    }
                    cols[(int)ColumnId.DEVICE_CODE] = String.Format("{0}", station.ProductCode);
                    if (table)
                        cols[(int)ColumnId.PRODUCT_NAME] = station.Name + " " + type;
                    else
                        cols[(int)ColumnId.PRODUCT_NAME] = station.Name;
                    cols[(int)ColumnId.MODEL_TYPE] = station.ModelType;
                    cols[(int)ColumnId.VERSION] = station.BusVersion.ToString("G");
                    cols[(int)ColumnId.MFG] = station.ManufacturerSerial;
                    if (table)
                    {
                        cols[(int)ColumnId.IPADDR] = CStationableCtrls.BodyControl.GetIpAddress(station);  // M93
                        cols[(int)ColumnId.MAC_ADDR] = "";                                                  // M86
                        cols[(int)ColumnId.MAC_ADDR_VENDOR] = "";                                           // M87
                    }
                    else
                    {
                        cols[(int)ColumnId.IPADDR] = "";
                        cols[(int)ColumnId.MAC_ADDR] = "";
                        cols[(int)ColumnId.MAC_ADDR_VENDOR] = "";
                    }

                    for (ColumnId colId = ColumnId.STATION_NO; colId < ColumnId.K_MAX; colId++)
                        width[(int)colId] = Math.Max(width[(int)colId], (int)cols[(int)colId].Length + 1);
                    for (int i = 0; i < (int)ColumnId.K_MAX; ++i)
                    {
                        rows.Add(cols[i]);
                    }
                    ++count;
                }
            }
            // adr is the running sum of widths, giving each column's end position; widths 11 and
            // 12 give 11 and 23.
            int[] adr = new int[width.Length];
            adr[0] = width[0];
            for (ColumnId col_id = ColumnId.DEVICE_NAME; col_id < ColumnId.K_MAX; col_id++)
                adr[(int)col_id] = adr[(int)((int)col_id - 1)] + width[(int)col_id];

            // count includes only stations with a device name, so as_str has exactly as many
            // entries as rows.
            as_str = new string[(int)ColumnId.K_MAX * count];
            // Both branches write every raw cell to the debug output; only the second pads.
            if (test)
            {
                for (int i = 0; i < (int)ColumnId.K_MAX * count; i++)
                {
                    System.Diagnostics.Debug.WriteLine(rows[i]);
                    as_str[i] = rows[i];
                }
            }
            else
            {
                for (int i = 0; i < (int)ColumnId.K_MAX * count; i++)
                {
                    System.Diagnostics.Debug.WriteLine(rows[i]);
                    // Cell i is in column i mod K_MAX and is left-padded to that column's end
                    // position.
                    as_str[i] = rows[i].PadLeft(adr[i % (int)ColumnId.K_MAX], ' ');
                }
            }
            return width;
        }
        #endregion

        #region Definition of Member enums
        /// <summary>
        /// Column order of the table; K_MAX is the column count and bounds every column loop, so it
        /// must stay last.
        /// </summary>
        public enum ColumnId
        {
            STATION_NO,
            DEVICE_NAME,
            DEVICE_NAME_KANA,
            VENDOR_CODE,
            VENDOR_NAME,
            DEVICE_CODE,
            PRODUCT_NAME,
            MODEL_TYPE,
            VERSION,
            MFG,
            IPADDR,
            MAC_ADDR,
            MAC_ADDR_VENDOR,
            K_MAX,
        };
        #endregion
    };
}
