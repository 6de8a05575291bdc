/*
 * Connects MySQLHelper to a local MySQL-compatible server and reads its private mySqlConnection
 * field by reflection to check the state and the selected database. A second call on the same
 * helper with a bad password must throw MySqlException carrying the server's access-denied
 * message.
 */
using System.Data;
using System.Reflection;
using MySql.Data.MySqlClient;
using Xunit;

namespace DataCollectionSystem.Tests
{
    public class MySqlHelperTests
    {
        /// <summary>
        /// Needs MariaDB on 127.0.0.1:3306 with database dcs_test and user dcs / dcs_pass, as .ci/run
        /// sets up.
        /// </summary>
        [Fact]
        public void ConnectDBOpensWithTheRightUserAndThrowsOnAWrongPassword()
        {
            var helper = new MySQLHelper();
            helper.ConnectDB("dcs_test", "127.0.0.1", 3306, "dcs", "dcs_pass");
            var connection = (MySqlConnection)typeof(MySQLHelper).GetField("mySqlConnection", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(helper);
            Assert.Equal(ConnectionState.Open, connection.State);
            Assert.Equal("dcs_test", connection.Database);
            // Closed before the second ConnectDB call, which reuses the same helper.
            connection.Close();

            var error = Assert.Throws<MySqlException>(() => helper.ConnectDB("dcs_test", "127.0.0.1", 3306, "dcs", "wrong"));
            Assert.Contains("Access denied", error.Message);
        }
    }
}
