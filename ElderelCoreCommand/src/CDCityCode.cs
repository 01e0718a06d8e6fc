/*
 * Reads country, province and city lookup rows from cd_city_code, and a URL setting from
 * SYS_FUNCTION, through one SqliteAccessBlock made in the constructor. Callers reach the queries
 * by name: ExecuteSelect returns a DataSet and Execute returns the FN_URL string. An unknown name
 * gives null from either dispatcher. The three lookup queries swallow any exception and return
 * null, while GetConfigInfo lets failures reach the caller.
 */
using System;
using System.Data;
using Elderel.SqliteData;
using Codes=Elderel.Core.Command.Codes;
namespace Elderel.Core.Command
{
    public class CDCityCode : CommandBase
    {
        public SqliteAccessBlock Sqlite = null;
        public CDCityCode()
        {
         Sqlite = SqliteAccessBlock.CreateBlock(""); 
        }

        public DataSet GetCountryInfo()
        {
            string sqlCommand = string.Empty;          
            try
            {
               // Grouping by all three country columns yields one row per distinct country and
               // name combination, however many cities share it.
               sqlCommand = string.Format(@"select code_country,CODE_COUNTRY_EN,CODE_COUNTRY_TW from cd_city_code group by code_country,CODE_COUNTRY_EN,CODE_COUNTRY_TW ");
                return Sqlite.ExecuteDateSet(sqlCommand);
            }
            catch (Exception exp)
            {
                return null;
            }
        }
        

        public DataSet GetProvideInfo()
        {
            string sqlCommand = string.Empty;           
            try
            {
                // Grouping by the province and country columns yields one row per distinct
                // province within its country.
                sqlCommand = string.Format(@"select CODE_PROVIDE_EN,CODE_PROVIDE,CODE_PROVIDE_TW,code_country,CODE_COUNTRY_EN,CODE_COUNTRY_TW from cd_city_code group by CODE_PROVIDE_EN,CODE_PROVIDE,CODE_PROVIDE_TW,code_country,CODE_COUNTRY_EN,CODE_COUNTRY_TW");
                return Sqlite.ExecuteDateSet(sqlCommand);
            }
            catch (Exception exp)
            {
                return null;
            }
        }
        public DataSet GetCityInfo()
        {
            string sqlCommand = string.Empty;
            try
            {
                sqlCommand = string.Format(@"select * from cd_city_code");
                return Sqlite.ExecuteDateSet(sqlCommand);
            }
            catch (Exception exp)
            {
                return null;
            }
        }
        public string GetConfigInfo(string type)
        {
          string result="";
          // Single quotes are doubled so a name such as O'Neil becomes O''Neil and stays inside
          // the quoted literal.
          string sqlCommand =string.Format(@"SELECT * FROM SYS_FUNCTION WHERE FN_NAME = '{0}' ",type == null ? null : type.Replace("'", "''"));
          DataSet ds=Sqlite.ExecuteDateSet(sqlCommand);
          // Only the first matching row's FN_URL is used; no table or no row leaves the result as
          // the initial empty string.
          if (ds.Tables.Count>0)
          {
              if (ds.Tables[0].Rows.Count>0)
              {
                  result=ds.Tables[0].Rows[0]["FN_URL"].ToString();
              }
          }
          return result;
        }
        public override object Execute(params object[] args)
        {
            object result = null;
            // args[0] picks the method and args[1] is its argument; any other name falls through
            // and returns null.
            switch (args[0].ToString())
            {
                case "GetConfigInfo":
                    result = GetConfigInfo(args[1].ToString());
                    break;
            }
            return result;
        }
        public override object ExecuteSelect(params object[] args)
        {
            DataSet result = null;
            // Only the three lookup names are handled here; each returns its DataSet, or null if
            // its query failed.
            switch (args[0].ToString())
            {
                case "GetCityInfo":
                    result = GetCityInfo();
                    break;
                case "GetCountryInfo":
                    result = GetCountryInfo();
                    break;
                case "GetProvideInfo":
                    result = GetProvideInfo();
                    break;
            }
            return result;
        }
    }
}
