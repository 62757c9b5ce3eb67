/*
 * Reads and writes rows of the hf_flashlinks table through the shared Database helper, mapping
 * each row to and from a FlashLink object. Inserts and updates bind every value as a typed
 * parameter. Deletes and lookups put the integer id or count straight into the SQL text. Both read
 * methods copy the same five columns into a new FlashLink and close the reader before returning,
 * so each call finishes its own database round trip.
 */
namespace BraleBex.Core.Factory
{
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.UI.WebControls;
    using BraleBex.Core.Common;
    using BraleBex.Core.Model;

    public class FlashLinkFactory
    {
        /// <summary>
        /// Adds one link row. linkid is not in the column list, so its value comes from the table,
        /// and this method does not return it to the caller.
        /// </summary>
        public static void AddFlashLink(FlashLink info)
        {
            string SqlText = "INSERT INTO [hf_flashlinks] ( \r\n                            [title] ,\r\n                            [linkurl] ,\r\n                            [includepic] ,\r\n                            [orderno] ) VALUES (@title,@linkurl,@includepic,@orderno)";
            SqlParameter[] Params = new SqlParameter[4];
            Params[0] = Database.MakeInParam("@title", SqlDbType.NVarChar, 100, info.title);
            Params[1] = Database.MakeInParam("@linkurl", SqlDbType.NVarChar, 500, info.linkurl);
            Params[2] = Database.MakeInParam("@includepic", SqlDbType.NVarChar, 500, info.includepic);
            Params[3] = Database.MakeInParam("@orderno", SqlDbType.Int, 4, info.orderno);
            Database.ExecuteNonQuery(CommandType.Text, SqlText, Params);
        }

        /// <summary>
        /// Removes the row with this linkid. If no row matches, the statement affects nothing and
        /// returns without an error.
        /// </summary>
        public static void DeleteById(int linkid)
        {
            string SqlText = "DELETE FROM [hf_flashlinks] WHERE linkid=" + linkid.ToString();
            Database.ExecuteNonQuery(CommandType.Text, SqlText);
        }

        /// <summary>
        /// Overwrites title, linkurl, includepic and orderno on the row whose linkid equals
        /// info.linkid. linkid is used only to find the row and is never changed.
        /// </summary>
        public static void UpdateFlashLink(FlashLink info)
        {
            string SqlText = "UPDATE [hf_flashlinks] set \r\n                            [title] = @title,\r\n                            [linkurl] = @linkurl,\r\n                            [includepic] = @includepic,\r\n                            [orderno] = @orderno WHERE [linkid] = @linkid";
            SqlParameter[] Params = new SqlParameter[5];
            Params[0] = Database.MakeInParam("@title", SqlDbType.NVarChar, 100, info.title);
            Params[1] = Database.MakeInParam("@linkurl", SqlDbType.NVarChar, 500, info.linkurl);
            Params[2] = Database.MakeInParam("@includepic", SqlDbType.NVarChar, 500, info.includepic);
            Params[3] = Database.MakeInParam("@orderno", SqlDbType.Int, 4, info.orderno);
            Params[4] = Database.MakeInParam("@linkid", SqlDbType.Int, 4, info.linkid);
            Database.ExecuteNonQuery(CommandType.Text, SqlText, Params);
        }

        /// <summary>
        /// Returns null when no row has this linkid, and otherwise maps only the first row read.
        /// linkid and orderno are parsed from their string forms, so both columns must hold
        /// numbers. A NULL becomes an empty string, and int.Parse rejects it.
        /// </summary>
        public static FlashLink GetFlashLinkById(int linkid)
        {
            string SqlText = "select * from hf_flashlinks where linkid=" + linkid;
            FlashLink model = null;
            SqlDataReader reader = Database.ExecuteReader(CommandType.Text, SqlText);
            if (reader.Read())
            {
                model = new FlashLink();
                model.includepic = reader["includepic"].ToString();
                model.linkid = int.Parse(reader["linkid"].ToString());
                model.linkurl = reader["linkurl"].ToString();
                model.orderno = int.Parse(reader["orderno"].ToString());
                model.title = reader["title"].ToString();
            }
            reader.Close();
            return model;
        }

        /// <summary>
        /// Returns at most topcount links, lowest orderno first, with ties broken by larger linkid
        /// first. For example, rows (orderno 1, id 5), (1, 7) and (2, 3) come back as ids 7, 5, 3.
        /// An empty table gives an empty list, not null.
        /// </summary>
        public static List<FlashLink> GetTopFlashLink(int topcount)
        {
            string SqlText = "select top " + topcount + " * from hf_flashlinks order by orderno asc,linkid desc";
            List<FlashLink> mlist = new List<FlashLink>();
            FlashLink model = null;
            SqlDataReader reader = Database.ExecuteReader(CommandType.Text, SqlText);
            while (reader.Read())
            {
                model = new FlashLink();
                model.includepic = reader["includepic"].ToString();
                model.linkid = int.Parse(reader["linkid"].ToString());
                model.linkurl = reader["linkurl"].ToString();
                model.orderno = int.Parse(reader["orderno"].ToString());
                model.title = reader["title"].ToString();
                // A new FlashLink is created for each row, so every list entry is a separate
                // object even though the model variable is reused.
                mlist.Add(model);
            }
            reader.Close();
            return mlist;
        }
    }
}
