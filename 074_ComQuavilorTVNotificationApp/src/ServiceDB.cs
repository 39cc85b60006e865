/*
 * Persists notification service records in a local SQLite file under the shared resource path,
 * using two tables: service_info holds one row of display and option fields per service, and
 * service_list holds bare service ids. A single lazily created instance is shared through
 * Instance, and every query runs on the inherited DbConnection. Reader methods map columns by
 * position, so they depend on the column order fixed in CreateServiceInfoTable. Booleans are
 * stored as the text of bool.ToString and read back through StringToBoolean. Schema setup and the
 * rebuild of an older service_info layout run through the CreateTable and Migration overrides.
 */
namespace Com.Quavilor.TV.NotificationApp
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Linq;
    using Models;
    using Mono.Data.Sqlite;

    internal class ServiceDB : DBManager
    {   
        /// <summary>
        /// Backing field for Instance; it stays null until the first access.
        /// </summary>
        private static ServiceDB dataManager = null;

        public static ServiceDB Instance
        {
    	    get
    	    {
                   // The database object is built on first access, and the same one is returned
                   // from then on.
                   if(dataManager == null)
                   {
                        dataManager = new ServiceDB();
                   }
                   return dataManager; 
    	    }
        }

        /// <summary>
        /// The database file is .notification-serviceapp.db inside Resource.SharedResPath; the
        /// constructor is private, so Instance is the only way to obtain one.
        /// </summary>
        private ServiceDB() : base(Resource.SharedResPath+"/.notification-serviceapp.db", 0)
        {
            NotiLogger.Info("constructor");

        }

        /// <summary>
        /// Returns one column of a service as text, or null when no row has that id. The key is
        /// placed into the SQL text rather than bound, so it must be a column name of service_info;
        /// only the id is a parameter. GetOnOffOption passes "service_onoff_option" and gets back
        /// text such as "True" or "False".
        /// </summary>
        public string GetItem(string serviceid, string key)
        {
            string cmd = "select " + key + " from service_info where service_id = @service_id;";
            using (SqliteCommand command = new SqliteCommand(cmd, DbConnection))
            {
                // A null id is bound as an empty string, which only matches a row that was itself
                // stored with an empty id.
                command.Parameters.AddWithValue("@service_id", serviceid ?? string.Empty);
            	using(SqliteDataReader reader = command.ExecuteReader())
            	{
            	    // service_id is the primary key, so at most one row can match and only the
            	    // first is read.
            	    if(reader.Read())
            		{
            		    string val = reader.GetString(0);
                        NotiLogger.Info("key:" +key+", value:"+ val);
            		    return val;
            		}
            	}
            }
            return null;
        }

        /// <summary>
        /// Loads the full record for one id, or returns null when the id is absent.
        /// </summary>
        public Models.ServiceInfo GetService(string serviceId)
        {                        
            string cmd = "select * from service_info where service_id = @service_id;";
            using (SqliteCommand command = new SqliteCommand(cmd, DbConnection))
            {
                command.Parameters.AddWithValue("@service_id", serviceId ?? string.Empty);
            	using(SqliteDataReader reader = command.ExecuteReader())
            	{
            	    if(reader.Read())
        		{
				// Column indexes 0 to 7 follow the column order in CreateServiceInfoTable; the
				// three option columns hold text such as "True", which StringToBoolean turns back
				// into bool.
				Models.ServiceInfo service = new Models.ServiceInfo() 
				            { 
				                service_id = reader.GetString(0), 
				                service_name = reader.GetString(1),
				                service_name_sid = reader.GetString(2),
				                service_icon = reader.GetString(3),
				                service_default_option = StringToBoolean(reader.GetString(4)),
				                service_onoff_option = StringToBoolean(reader.GetString(5)),
				                service_show_popup = StringToBoolean(reader.GetString(6)),
				                service_popup_name = reader.GetString(7)
				            };
				return service;
        		}

			}
        	}

        	return null;
        }

        /// <summary>
        /// Returns every service_info row as a new list, empty when the table has no rows, using
        /// the same positional mapping as GetService.
        /// </summary>
        public List<Models.ServiceInfo> GetServices()
        {
            string cmd = "select * from service_info;";

            using (SqliteCommand command = new SqliteCommand(cmd, DbConnection))
            {
            	using(SqliteDataReader reader = command.ExecuteReader())
            	{
					List<Models.ServiceInfo> ret = new List<Models.ServiceInfo>();

				    while(reader.Read())
        		   {
				Models.ServiceInfo service = new Models.ServiceInfo() 
				            { 
				                service_id = reader.GetString(0), 
				                service_name = reader.GetString(1),
				                service_name_sid = reader.GetString(2),
				                service_icon = reader.GetString(3),
				                service_default_option = StringToBoolean(reader.GetString(4)),
				                service_onoff_option = StringToBoolean(reader.GetString(5)),
				                service_show_popup = StringToBoolean(reader.GetString(6)),
				                service_popup_name = reader.GetString(7)
				            };
					
        			ret.Add(service);	
				}

				return ret;
                }
            }
        }

        /// <summary>
        /// Overwrites all seven non-key columns of the row whose service_id matches
        /// service.service_id; if no row matches, the statement changes nothing and raises no
        /// error.
        /// </summary>
        public void UpdateService(Models.ServiceInfo service)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("update service_info set ")
                .Append("service_name").Append(" = @service_name, ")

                .Append("service_name_sid").Append(" = @service_name_sid, ")

                .Append("service_icon").Append(" = @service_icon, ")

                .Append("service_default_option").Append(" = @service_default_option, ")

                .Append("service_onoff_option").Append(" = @service_onoff_option, ")

                .Append("service_show_popup").Append(" = @service_show_popup, ")

                .Append("service_popup_name").Append(" = @service_popup_name ")

                .Append("where ")
                .Append("service_id").Append(" = @service_id;");
            string cmd =sb.ToString();
            
            using (SqliteCommand command = new SqliteCommand(cmd, DbConnection))
            {
                // AddServiceParameters binds all eight names, including @service_id, which the
                // where clause uses.
                AddServiceParameters(command, service);
                NotiLogger.Info("update all info:"+service.service_id);
                command.ExecuteNonQuery();
            }
        }

        
        /// <summary>
        /// Sets one column for one service. As in GetItem, key is spliced into the statement text
        /// and must be a service_info column name. The value is bound as text, so option columns
        /// should get "True" or "False": "true" also reads back as true, but "1" reads as false.
        /// </summary>
        public void UpdateItem(string serviceId, string key, string value)
        {
            string cmd = "update service_info set " + key + " = @value where service_id = @service_id;";
            using (SqliteCommand command = new SqliteCommand(cmd, DbConnection))
            {
                command.Parameters.AddWithValue("@value", value ?? string.Empty);
                command.Parameters.AddWithValue("@service_id", serviceId ?? string.Empty);
                NotiLogger.Info("update info:"+value);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Removes only the service_info row; the matching service_list entry stays, and
        /// ServiceManager.DeleteService removes it separately with DeleteServiceId.
        /// </summary>
        public void DeleteService(string serviceId)
        {
            string cmd = "delete from service_info where service_id = @service_id;";
            using (SqliteCommand command = new SqliteCommand(cmd, DbConnection))
            {
                command.Parameters.AddWithValue("@service_id", serviceId ?? string.Empty);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Adds a new service_info row. service_id is the primary key, so inserting an id that
        /// already exists fails with a SqliteException; ServiceManager.AddService checks
        /// IsExistService first and updates instead.
        /// </summary>
        public void InsertService(Models.ServiceInfo service)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("insert into service_info ('")
                .Append("service_id").Append("', '")
                .Append("service_name").Append("', '")
                .Append("service_name_sid").Append("', '")
                .Append("service_icon").Append("', '")
                .Append("service_default_option").Append("', '")
                .Append("service_onoff_option").Append("', '")
                .Append("service_show_popup").Append("', '")
                .Append("service_popup_name").Append("') VALUES (")
		        .Append("@service_id, ")
		        .Append("@service_name, ")
                .Append("@service_name_sid, ")
                .Append("@service_icon, ")
                .Append("@service_default_option, ")
                .Append("@service_onoff_option, ")
                .Append("@service_show_popup, ")
                .Append("@service_popup_name);");
            string insert_cmd =sb.ToString();
            

            using (SqliteCommand command = new SqliteCommand(insert_cmd, DbConnection))
            {
                AddServiceParameters(command, service);
                NotiLogger.Info("insert service info:"+service.service_id);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Binds one parameter per column and is shared by InsertService and UpdateService, so both
        /// store the same encoding: null strings become empty strings and each bool becomes "True"
        /// or "False".
        /// </summary>
        private static void AddServiceParameters(SqliteCommand command, Models.ServiceInfo service)
        {
            command.Parameters.AddWithValue("@service_id", service.service_id ?? string.Empty);
            command.Parameters.AddWithValue("@service_name", service.service_name ?? string.Empty);
            command.Parameters.AddWithValue("@service_name_sid", service.service_name_sid ?? string.Empty);
            command.Parameters.AddWithValue("@service_icon", service.service_icon ?? string.Empty);
            command.Parameters.AddWithValue("@service_default_option", service.service_default_option.ToString());
            command.Parameters.AddWithValue("@service_onoff_option", service.service_onoff_option.ToString());
            command.Parameters.AddWithValue("@service_show_popup", service.service_show_popup.ToString());
            command.Parameters.AddWithValue("@service_popup_name", service.service_popup_name ?? string.Empty);
        }

        /// <summary>
        /// True when service_info has a row for the id, meaning the full service details are
        /// stored.
        /// </summary>
        public bool IsExistService(string serviceid)
        {
            string cmd = "select * from service_info where service_id = @service_id;";

            using (SqliteCommand command = new SqliteCommand(cmd, DbConnection))
            {
                command.Parameters.AddWithValue("@service_id", serviceid ?? string.Empty);
            	using(SqliteDataReader reader = command.ExecuteReader())
            	{
            	    if(reader.Read())
            	    {
            	        return true;
					}
				}
			}
            return false;
        }

        /// <summary>
        /// Runs the same check against service_list, which holds only ids; a service can be in one
        /// table and not the other.
        /// </summary>
        public bool IsExistServiceId(string serviceId)
        {
            string cmd = "select * from service_list where service_id = @service_id;";
            using (SqliteCommand command = new SqliteCommand(cmd, DbConnection))
            {
                command.Parameters.AddWithValue("@service_id", serviceId ?? string.Empty);
            	using(SqliteDataReader reader = command.ExecuteReader())
            	{
            	    if(reader.Read())
            	    {
            	        return true;
					}
				}
			}
            return false;
        }

        /// <summary>
        /// Returns all ids in service_list, or an empty list when there are none.
        /// </summary>
        public IList<string> GetServiceIdList()
        {
            string cmd = "select service_id from service_list";

            using (SqliteCommand command = new SqliteCommand(cmd, DbConnection))
            {
            	using(SqliteDataReader reader = command.ExecuteReader())
            	{
				    List<string> ret = new List<string>();
				    while(reader.Read())
        		{
			        	ret.Add(reader.GetString(0));	
				    }
				    return ret;
				}
			}
        }

        /// <summary>
        /// Deletes only the service_list entry and leaves any service_info row in place.
        /// </summary>
        public void DeleteServiceId(string serviceId)
        {
            string cmd = "delete from service_list where service_id = @service_id;";

            using (SqliteCommand command = new SqliteCommand(cmd, DbConnection))
            {
                command.Parameters.AddWithValue("@service_id", serviceId ?? string.Empty);
                command.ExecuteNonQuery();
            }
        }


        /// <summary>
        /// service_id is the primary key of service_list, so adding a duplicate id raises a
        /// SqliteException; AddService calls IsExistServiceId first.
        /// </summary>
        public void InsertServiceId(string serviceId)
        {
            string cmd = "insert into service_list ('service_id') VALUES (@service_id);";
            using (SqliteCommand command = new SqliteCommand(cmd, DbConnection))
            {
                command.Parameters.AddWithValue("@service_id", serviceId ?? string.Empty);
                NotiLogger.Info("insert into service_list:"+serviceId);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Both create statements use if not exists, so calling this again leaves existing tables
        /// and rows alone; Migration relies on that to recreate only the table it dropped.
        /// </summary>
        protected override void CreateTable()
        {
            CreateServiceInfoTable();
            CreateServiceIdTable();
        }
		
		/// <summary>
		/// Rebuilds service_info from an older layout. Old rows are read from columns 1 to 8,
		/// skipping column 0, so the old table is expected to hold one extra column in front of
		/// service_id. All rows are first copied into memory, because the table is dropped next.
		/// The table is then recreated, and each row is written back through InsertService in the
		/// current column order.
		/// </summary>
		protected override void Migration()
		{
            IList<Models.ServiceInfo> old_service_info_table = new List<Models.ServiceInfo>();
            string cmd = "select * from service_info";
            using (SqliteCommand command = new SqliteCommand(cmd, DbConnection))
            {
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Models.ServiceInfo entry = new Models.ServiceInfo()
                        {
                            service_id = reader.GetString(1),
                            service_name = reader.GetString(2),
                            service_name_sid = reader.GetString(3),
                            service_icon = reader.GetString(4),
                            service_default_option = StringToBoolean(reader.GetString(5)),
                            service_onoff_option = StringToBoolean(reader.GetString(6)),
                            service_show_popup = StringToBoolean(reader.GetString(7)),
                            service_popup_name = reader.GetString(8)
                        };
                        old_service_info_table.Add(entry);
                    }
                }
            }

            // The drop must come before CreateTable, because create table if not exists would
            // otherwise keep the old layout.
            using (SqliteCommand command = new SqliteCommand("drop table service_info", DbConnection))
            {
                command.ExecuteNonQuery();
                NotiLogger.Info("drop old service_info");
            }

            CreateTable();
            foreach(var item in old_service_info_table)
            {
                InsertService(item);
            }
		}

        /// <summary>
        /// The column order here defines the positional indexes read by GetService and GetServices.
        /// A SqliteException is logged and not rethrown, so callers continue as if the create
        /// succeeded.
        /// </summary>
        internal void CreateServiceInfoTable()
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("create table if not exists service_info (")
                    .Append("service_id").Append(" NVARCHAR(1024) NOT NULL UNIQUE PRIMARY KEY, ")
                    .Append("service_name").Append(" NVARCHAR(1024) NULL, ")
                    .Append("service_name_sid").Append(" NVARCHAR(1024) NULL, ")
                    .Append("service_icon").Append(" NVARCHAR(2048) NULL, ")
                    .Append("service_default_option").Append(" BOOLEAN, ")
                    .Append("service_onoff_option").Append(" BOOLEAN, ")
                    .Append("service_show_popup").Append(" BOOLEAN, ")
                    .Append("service_popup_name").Append(" NVARCHAR(1024) NULL)");
                string create_table = sb.ToString();

                using (SqliteCommand command = new SqliteCommand(create_table, DbConnection))
                {
                    command.ExecuteReader();
                    NotiLogger.Info("create service_info table");
                }
            }
            catch (SqliteException e)
            {
                NotiLogger.Error("Failed to create service_info table: " + e);
            }
        }

        /// <summary>
        /// Creates the id-only table; errors are logged and swallowed in the same way.
        /// </summary>
        internal void CreateServiceIdTable()
        {
            try
            {
                string create_table = "create table if not exists service_list (service_id NVARCHAR(1024) NOT NULL UNIQUE PRIMARY KEY)";
                
                using (SqliteCommand command = new SqliteCommand(create_table, DbConnection))
                {
                    command.ExecuteNonQuery();
                    NotiLogger.Info("create service_list table");
                }
            }
          catch (SqliteException e)
            {
                NotiLogger.Error("Failed to create service_list table: "+e);
            }
        }

        /// <summary>
        /// Treats any text beginning with "Tr" or "tr" as true, and everything else, including null
        /// and empty, as false. For example, "True" and "true" give true, while "False", "TRUE" and
        /// "1" give false.
        /// </summary>
        public static bool StringToBoolean(string option)
        {
            if (option?.StartsWith("Tr")==true || option?.StartsWith("tr")==true)
                return true;

            return false;
        }
    }
}
