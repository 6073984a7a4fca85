/*
 * At application start, loads the IP table into Application state and builds a three-level index
 * of ipfromint values over its rows. hash1 splits the rows into 4096 equal blocks, hash2 groups
 * hash1 in sixteens, and hash3 groups hash2 in sixteens. It also starts a one-minute timer that
 * rebuilds the search index during the 04:30 minute each day.
 */
namespace web {
	using System;	
	using System.Web;
	using System.Web.SessionState;
using System.Data;
using Facade;
using Common;

	/// <summary>
	/// Summary description for Global.
	/// </summary>
	public partial class Global : System.Web.HttpApplication {

        #region Methods

        /// <summary>
        /// Static, so one timer serves the whole application domain.
        /// </summary>
        private static System.Timers.Timer indexTimer;

        private void Application_Start(Object sender, EventArgs e)
        {
            DataTable    dt = ProvinceSystem.GetIPDataTable();

            try
            {
                // An existing iptable entry is kept; the index below is still built from dt.
                if (Application["iptable"] == null)
                {
                    Application["iptable"] = dt;
                }

                HashClass[] hash1 = new HashClass[4096];
                HashClass[] hash2 = new HashClass[256];
                HashClass[] hash3 = new HashClass[16];


                int hash1Capacity = 4096;
                int hash2Capacity = 256;
                int hash3Capacity = 16;


                int i1 = 0;
                int i2 = 0;
                int i3 = 0;
                int j = 16;


                // Integer division sets the block size. For example, 100000 rows give 24 per
                // block, so block i covers rows 24i to 24i+23.
                i1 = dt.Rows.Count / hash1Capacity;
                for (int i = 0; i < hash1Capacity; i++)
                {
                    // Each entry keeps the ipfromint of its block's first row.
                    hash1[i].m_fint = Convert.ToInt64(dt.Rows[i * i1]["ipfromint"]);
                    hash1[i].m_startIdx = i * i1;
                    hash1[i].m_endIdx   = (i+1) * i1 - 1;
                }

                // The last block is extended to the final row to cover the remainder. With 100000
                // rows it spans rows 98280 to 99999.
                hash1[hash1Capacity - 1].m_endIdx = dt.Rows.Count - 1;

                for (int i = 0; i < hash2Capacity; i++)
                {
                    // j is 16, so hash2 entry i spans hash1 entries 16i to 16i+15; 256 times 16
                    // covers all 4096.
                    hash2[i].m_fint     = hash1[i * j].m_fint;
                    hash2[i].m_startIdx = i * j;
                    hash2[i].m_endIdx   = (i + 1) * j - 1;
                }

                for (int i = 0; i < hash3Capacity; i++)
                {
                    // hash3 entry i spans hash2 entries 16i to 16i+15; 16 times 16 covers all 256.
                    hash3[i].m_fint     = hash2[i * j].m_fint;
                    hash3[i].m_startIdx = i * j;
                    hash3[i].m_endIdx   = (i + 1) * j - 1;
                }

                Application["hash1"] = hash1;
                Application["hash2"] = hash2;
                Application["hash3"] = hash3;

                // The interval is in milliseconds, so this fires once a minute.
                indexTimer = new System.Timers.Timer(60000);
                indexTimer.Elapsed += indexTimer_Elapsed;
                indexTimer.Start();
            }
            catch(Exception)
            {
                throw;
            }
        }

        private void indexTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            DateTime curTime = DateTime.Now;
            DateTime indexScheduleTime = new DateTime(curTime.Year,curTime.Month,curTime.Day,4,30,10);

            // Only hour and minute are compared, so the seconds value 10 plays no part; any tick
            // within 04:30 local time triggers a rebuild.
            if ((indexScheduleTime.Hour == curTime.Hour) && (indexScheduleTime.Minute == curTime.Minute))
            {
                Log.WriteLog("开始重建索引。");

                // Runs on the timer's thread, not on a request thread.
                Searcher.ReBuildIndex();
            }

        }

		#endregion

	}
}
