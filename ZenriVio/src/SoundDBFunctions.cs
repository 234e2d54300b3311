/*
 * Loads the enabled rows of the RefSound table, ordered by name, into a caller-owned list of
 * RefSoundModel. Database or conversion errors are logged through LogMessage and reported as
 * false.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using MMLibD;

namespace ZenriVio
{
    public class SoundDBFunctions
    {
        string myClass = "SoundDBFunctions";

        public bool Read(ref List<RefSoundModel> soundList)
        {
            // The list is cleared before the query, so after a failure it may be empty or hold
            // only the rows read before the error.
            soundList.Clear();
            string sqlCommand =
                "SELECT [SoundId], [SoundName], [SoundKeyword], [SoundFile], [DisabledInd] " +
                "FROM [dbo].[RefSound] " +
                "WHERE [DisabledInd] = 0 " +
                "ORDER BY [SoundName]; ";

            using (SqlConnection con = new SqlConnection(Variables.mainConnectionString))
            {
                SqlCommand cmd = new SqlCommand(sqlCommand, con);
                try
                {
                    con.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        RefSoundModel newSound = new RefSoundModel();
                        // GetInt16 requires SoundId to be a smallint column; any other type, or a
                        // NULL in these columns, throws and lands in the catch.
                        newSound.SoundId = reader.GetInt16(reader.GetOrdinal("SoundId"));
                        newSound.SoundName = reader.GetString(reader.GetOrdinal("SoundName"));
                        newSound.SoundKeyword = reader.GetString(reader.GetOrdinal("SoundKeyword"));
                        newSound.SoundFile = reader.GetString(reader.GetOrdinal("SoundFile"));
                        // Always false here, because the query keeps only rows with DisabledInd =
                        // 0.
                        newSound.DisabledInd = reader.GetBoolean(reader.GetOrdinal("DisabledInd"));
                        soundList.Add(newSound);
                    }
                    reader.Close();
                    con.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    LogMessageModel log = new LogMessageModel();
                    log.Location = myClass;
                    log.Message = ex.Message;
                    log.SilentInd = false;
                    LogMessage.Log(log);
                    // The using block still disposes the connection on this path, where the Close
                    // calls are skipped.
                    return false;
                }
            }
        }
    }
}
