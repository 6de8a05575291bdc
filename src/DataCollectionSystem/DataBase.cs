/*
 * Defines plain data holders for a nested monitoring setup, where a ListMonitorDevices wraps
 * groups, each group holds devices and each device holds channels, plus a timestamped pair of
 * readings. MySQLHelper builds a connection string from ConnectDB's arguments and opens a MySQL
 * connection that it keeps in a field between calls.
 */
namespace DataCollectionSystem
{
    using MySql.Data.MySqlClient;
    using System;
    using System.Collections.Generic;
    using System.Data;

    public class InsertDataBaseData
    {
        private DateTime dt;
        private double line1;
        private double line2;

        public DateTime Dt
        {
            get { return dt; }
            set { dt = value; }
        }
        public double Line1
        {
            get { return line1; }
            set { line1 = value; }
        }
        public double Line2
        {
            get { return line2; }
            set { line2 = value; }
        }
    }

    public class DeviceChannel
    {
        public int index = 0;
        public string Name = string.Empty;
        public bool bEnable = false;
    }

    public class MonitorDevice
    {
        public string Name = string.Empty;
        public string DAQHostName = string.Empty;
        public bool bEnable = false;
        public List<DeviceChannel> DeviceChannels = new List<DeviceChannel>();
    }

    public class MonitorDevices
    {
        public string Name = string.Empty;
        public bool bEnable = false;
        public List<MonitorDevice> devices = new List<MonitorDevice>();
    }

    public class ListMonitorDevices
    {
        public List<MonitorDevices> listMonitorDevices = new List<MonitorDevices>();
    }

    public class MySQLHelper
    {
        /// <summary>
        /// Reused across ConnectDB calls, so each call overwrites these five settings while any
        /// other builder settings stay as they were.
        /// </summary>
        MySqlConnectionStringBuilder mysqlCSB = new MySqlConnectionStringBuilder();
        /// <summary>
        /// Null until the first ConnectDB call; afterwards it holds the most recently opened
        /// connection.
        /// </summary>
        MySqlConnection mySqlConnection = null;
        public void ConnectDB(string dbName, string ServerIP, ushort port, string userName, string Password)
        {
            mysqlCSB.Database = dbName;
            mysqlCSB.Server = ServerIP;
            mysqlCSB.Port = port;
            mysqlCSB.UserID = userName;
            mysqlCSB.Password = Password;

            // Each call closes the previous connection and creates a fresh one, so its state is
            // always Closed and Open always runs; a failed open throws out of ConnectDB.
            mySqlConnection?.Close();
            mySqlConnection = new MySqlConnection(mysqlCSB.ToString());
            if (mySqlConnection.State == ConnectionState.Closed) mySqlConnection.Open();
        }
        public void InserDB()
        {

        }
        /// <summary>
        /// Not set anywhere in this class, so it reads null until other code assigns a MySQLHelper.
        /// </summary>
        public static MySQLHelper Instance { get; set; }
    }
}
