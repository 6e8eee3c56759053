/*
 * Builds a right-aligned text table of the stations in a bus topology, plus the list of stations
 * it covers. CreateDeviceTable first sets up the seven header cells. It then asks a CP210xHelper
 * for its instances, stores them in P210x and marks unused slots with -1. Stations are walked in
 * topology order: each is read at its position, and only those that report a device name add a
 * row. Header and data cells form one flat list, which column widths and end positions are derived
 * from for padding.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using PLCDriver;

namespace BusNavHwEdit
{
	public class CHWBusCtr
	{
		#region Definition

		protected CBusTopology Topology;

		#endregion
		#region Definition of Lifecycle

        public CHWBusCtr(CBusTopology topologie)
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
        /// Holds the instance values taken from the helper; CreateDeviceTable resets unused slots
        /// to -1, and that value ends the station walk.
        /// </summary>
        protected int[] P210x = new int[] { 1, 1, 1, 1, 1, 1, 1, 1 };
        /// <summary>
        /// Position of the station being read; it is also the index passed to ReadDevice.
        /// </summary>
        int mP210x;

		/// <summary>
		/// Returns the column widths, or null with both outputs null when no topology is set.
		/// as_str holds the header and data cells flattened seven per row; list holds only stations
		/// that produced a row.
		/// </summary>
		public int[] CreateDeviceTable(out string[] as_str, out List<CBusStation> list)
		{
			if (Topology == null)
			{
				as_str = null;
				list = null;
				return null;
			}

			// ヘッダ行
			//
			List<String> text = new List<String>();
			text.Add("Station No");
			text.Add("Device Name");
			text.Add("Vendor Name");
			text.Add("Device ID");
			text.Add("Product Name");
			text.Add("Manufacturer Serial");
			text.Add("Image Version");
			// Widths start at the header lengths, so no column is narrower than its title;
			// Enum.GetValues counts ID_MAX too, so the last entry stays zero.
			int[] width = new int[Enum.GetValues(typeof(ColumnId_all)).Length];
			list = new List<CBusStation>();

			for (ColumnId_all colId = ColumnId_all.STATION_NO; colId < ColumnId_all.ID_MAX; colId++)
				width[(int)colId] = text[(int)colId].Length;

			// 各デバイスのデータを取得して、テーブルに追加
            PLCDriver.CP210xHelper helper = new PLCDriver.CP210xHelper();


            int instCnt = helper.getNumDevices();


            for (int i = 0; i < BusNavHwEdit.CHW_BUS_SUPPORT_MAX; i++)
            {
                P210x[i] = -1;
            }
            // Caps the count so the copy loop stays within CHW_BUS_SUPPORT_MAX slots.
            if (instCnt > BusNavHwEdit.CHW_BUS_SUPPORT_MAX)
            {
                instCnt = BusNavHwEdit.CHW_BUS_SUPPORT_MAX;
            }
            for (int i = 0; i < instCnt; i++)
            {
                P210x[i] = helper.getInstance(i);
            }

			mP210x = 0;
			// The walk stops at the first slot marked -1 or once the position reaches
			// CHW_BUS_SUPPORT_MAX, so stations beyond the number of found instances are not read.
			foreach (CBusStation station in Topology.GetStationList())
			{
                if (mP210x < BusNavHwEdit.CHW_BUS_SUPPORT_MAX)
                {
                    if (P210x[mP210x] == -1)
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }

				station.ReadDevice(mP210x, null, 10);

				// 現態での折り返し情報を取得
				station.AmLoopOut = station.IsLoopOut;

				if (station.DeviceName != null)
				{
					string[] cols = new string[7];
					for (ColumnId_all i = 0; i < ColumnId_all.ID_MAX; i++)
					{
						switch(i)
						{
							case ColumnId_all.STATION_NO :  {cols[(int)i] = station.StationNo.ToString(); break;}
							case ColumnId_all.DEVICE_NAME:  {cols[(int)i] = station.DeviceName;break;}
							case ColumnId_all.VENDOR_NAME:  {cols[(int)i] = station.Category;break;}
							case ColumnId_all.DEVICE_ID  :  {cols[(int)i] = station.DeviceIdentification;break;}
							case ColumnId_all.PRODUCT_NAME: {cols[(int)i] = station.Name;break;}
							case ColumnId_all.MFG        :  {cols[(int)i] = station.ManufacturerSerial;break;}
							case ColumnId_all.VERSION    :  {cols[(int)i] = station.Version;break;}
							default:
								break;
						}
						text.Add(cols[(int)i]);
					}

					for (ColumnId_all colId = ColumnId_all.STATION_NO; colId <ColumnId_all.ID_MAX; colId ++)
                        width[(int)colId] = Math.Max(width[(int)colId], (int)cols[(int)colId].Length + 1);

					list.Add(station);
				}

				mP210x ++;
			}

			// adr holds each column's end position as a running sum of widths; widths 11 and 12
			// give 11 and 23.
			int[] adr = new int[width.Length];
			adr[0] = width[0];
			for (ColumnId_all col_id = ColumnId_all.DEVICE_NAME; col_id < ColumnId_all.ID_MAX; col_id ++)
				adr[(int)col_id] = adr[(int)((int)col_id - 1)] + width[(int)col_id];

			as_str = new string[text.Count];

			for (int i = 0; i < text.Count; i ++)
				as_str[i] = text[i].PadLeft(adr[i % (int)ColumnId_all.ID_MAX], ' ');

			return width;
		}

		#endregion

		#region Definition of Member enums
		public enum ColumnId_all
		{
			STATION_NO,
			DEVICE_NAME,
			VENDOR_NAME,
			DEVICE_ID,
			PRODUCT_NAME,
			MFG,
			VERSION,
			ID_MAX,
		};

		#endregion
	};
}
