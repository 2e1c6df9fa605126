/*
 * Data access for LED records and their name/value attributes, kept in the `led` and
 * `led_attribute` tables. Every method takes an open DbConnection from the caller, builds SQL
 * text, passes it through PrepareSql and runs it with DbHelper using named parameters. The methods
 * share no state. Attribute rows point to their LED through `ledId`. Deleting an LED does not
 * remove its attributes: DeleteLED and DeleteAttribute are separate calls. Insert methods generate
 * the primary key themselves and write it back into the model they are given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.Data;

using RendaDex.Media.Model.DB;
using RendaDex.DBUtility;

namespace RendaDex.Media.DBDAO
{
    /// <summary>
    /// Each method works only on the connection it receives and never opens or closes it, so the
    /// caller controls the connection's lifetime and any transaction.
    /// </summary>
    public class LEDDAO : BaseDAO, RendaDex.Media.IDAO.ILEDDAO
    {

        #region ILEDDao 成员

        /// <summary>
        /// Inserts a new LED row and returns its new id, or an empty string when the insert does
        /// not report exactly one affected row.
        /// </summary>
        public string Add(LEDModel led, DbConnection connection)
        {
            // The new id is stored in the caller's model before the insert runs, so the model
            // keeps this id even when the insert fails.
            led.Id = NewID();
            
            //阳邦LED的设备ID是一样的，属性存在“Model”里的是“YangBang”
            string model = led.GetAttributeValueByName("model");
            // The model check ignores case, so "YangBang", "yangbang" and "YANGBANG" all match. A
            // null or empty attribute value skips it and keeps the DeviceId that was supplied.
            if (!string.IsNullOrEmpty(model) && model.ToLower() == "yangbang".ToLower())
            {
                // All devices of this model report the same device id, so each one gets its own
                // generated id as its DeviceId. This keeps FindByDeviceId able to tell them apart.
                led.DeviceId = led.Id;
            }

            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into led  ");
            strSql.Append("(id,name,deviceId,createTime,groupId ) ");
            strSql.Append("values (");
            strSql.Append("@id,@name,@deviceId,@createTime,@groupId ) ");

            // Parameters are bound by name, so their order here need not match the column list in
            // the SQL.
            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@id",DbType.String,64,led.Id),
                DbHelper.MakeInParameter("@name",DbType.String,128,led.Name),
                DbHelper.MakeInParameter("@deviceId",DbType.String,64,led.DeviceId),
                DbHelper.MakeInParameter("@groupId",DbType.String,64,led.GroupId),
                DbHelper.MakeInParameter("@createTime",DbType.DateTime,64,led.CreateTime)
            };

            int result = RendaDex.DBUtility.DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);

            if (result == 1)
                return led.Id;
            else
                return string.Empty;

        }

        /// <summary>
        /// 获取所有LED与LED属性
        /// </summary>
        /// <param name="conn"></param>
        /// <returns></returns>
        public List<LEDModel> FindAllLedWithAttrs(DbConnection conn)
        {
            StringBuilder strSql = new StringBuilder();
            // This is an INNER JOIN, so an LED with no rows in led_attribute is left out of the
            // result entirely.
            strSql.Append(@"
SELECT
    led.id,
    led.`name`,
    led.deviceId,
    led.groupId,
    ledAttr.`name` AS 'key',
    ledAttr.`value`
FROM
    led AS led
INNER JOIN led_attribute AS ledAttr ON led.id = ledAttr.ledId");

            //按设备收集灯的属性
            Dictionary<string, LEDModel> ledDictionary = new Dictionary<string, LEDModel>();

            // The join returns one row per attribute, so the same LED id shows up once for each of
            // its attributes. For example, an LED with attributes ip and model gives two rows that
            // both have its id.
            using (DbDataReader r = DbHelper.ExecuteReader(conn, CommandType.Text, PrepareSql(strSql)))
            {
                while (r.Read())
                {
                    string id = r["id"].ToString();
                    // The first row seen for an id creates the LEDModel. Each later row with that
                    // id only adds one attribute to the model already in the dictionary.
                    if (ledDictionary.ContainsKey(id))
                    {
                        //读过的设备，则只添加属性
                        LEDAttributeModel att = new LEDAttributeModel()
                        {
                            Name = r["key"].ToString(),
                            Value = r["value"].ToString(),
                        };
                        ledDictionary[id].Attributes.Add(att);
                    }
                    else
                    {
                        //没有读过的设备，则加载设备信息及属性
                        LEDModel led = new LEDModel()
                        {
                            Id = id,
                            Name = r["name"].ToString(),
                            GroupId = r["groupId"].ToString(),
                            DeviceId = r["deviceId"].ToString(),
                            Attributes = new List<LEDAttributeModel>(18)
                        };
                        led.Attributes.Add(new LEDAttributeModel()
                        {
                            Name = r["key"].ToString(),
                            Value = r["value"].ToString(),
                        });
                        ledDictionary.Add(id, led);
                    }
                }

            }
            // Each distinct LED appears exactly once in the returned list, because the dictionary
            // is keyed by id.
            return ledDictionary.Values.ToList();
        }

        /// <summary>
        /// Returns the LED with the given primary key, or null when no row matches. Attributes are
        /// not loaded.
        /// </summary>
        public LEDModel FindById(string ledId, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,name,deviceId,createTime,groupId ");
            strSql.Append("from  led ");
            strSql.Append("where id = @id");

            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@id",DbType.String,64,ledId)
            };

            LEDModel led = null;

            using (DbDataReader r = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), parameters))
            {
                if (r.Read())
                {
                    led = new LEDModel()
                    {
                        Id = r["id"].ToString(),
                        Name = r["name"].ToString(),
                        DeviceId = r["deviceId"].ToString(),
                        GroupId = r["groupId"].ToString(),
                        CreateTime = DateTime.Parse(r["createTime"].ToString())
                    };
                }
            }

            return led;


        }

        /// <summary>
        /// 获取指定设备编号的LED
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public LEDModel FindByDeviceId(string deviceId, System.Data.Common.DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,name,deviceId,createTime,groupId ");
            strSql.Append("from  led ");
            strSql.Append("where deviceId = @deviceId");

            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@deviceId",DbType.String,64,deviceId)
            };

            LEDModel led = null;

            using (DbDataReader r = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), parameters))
            {

                if (r.Read())
                {
                    led = new LEDModel()
                    {
                        Id = r["id"].ToString(),
                        Name = r["name"].ToString(),
                        DeviceId = r["deviceId"].ToString(),
                        GroupId = r["groupId"].ToString(),
                        CreateTime = DateTime.Parse(r["createTime"].ToString())
                    };
                }
            }

            return led;

        }

        /// <summary>
        /// A null or empty groupId selects LEDs that have no group or whose groupId is not an id in
        /// the group table. Any other value selects the LEDs of exactly that group.
        /// </summary>
        public List<LEDModel> FindByGroupId(string groupId, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,name,deviceId,createTime,groupId ");
            strSql.Append("from led led ");
            if (string.IsNullOrEmpty(groupId))
                strSql.Append("where groupId is null or groupId not in (select id from [group]) ");
            else
                strSql.Append("where groupId = @groupId");

            // The @groupId parameter is passed in both branches, even though the ungrouped query
            // text does not reference it.
            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@groupId",DbType.String,64,groupId)
            };

            List<LEDModel> ledList = new List<LEDModel>();
            using (DbDataReader r = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), parameters))
            {
                while (r.Read())
                {
                    LEDModel led = new LEDModel();
                    led.Id = r["id"].ToString();
                    led.Name = r["name"].ToString();
                    led.DeviceId = r["deviceId"].ToString();
                    led.GroupId = r["groupId"].ToString();
                    led.CreateTime = DateTime.Parse(r["createTime"].ToString());
                    ledList.Add(led);
                }
            }

            return ledList;

        }

        /// <summary>
        /// Loads every attribute row of one LED. The result is an empty list, not null, when the
        /// LED has none.
        /// </summary>
        public List<LEDAttributeModel> FindAttrs(string ledId, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,ledId,name,value,remark ");
            strSql.Append("from  led_attribute ");
            strSql.Append("where ledId = @ledId");

            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@ledId",DbType.String,64,ledId)
            };

            List<LEDAttributeModel> attrList = new List<LEDAttributeModel>();
            using (DbDataReader r = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), parameters))
            {
                while (r.Read())
                {
                    LEDAttributeModel attr = new LEDAttributeModel();
                    attr.Id = r["id"].ToString();
                    // LEDId is taken from the argument rather than read back, because the query
                    // filters on it and every row carries that same value.
                    attr.LEDId = ledId;
                    attr.Name = r["name"].ToString();
                    attr.Value = r["value"].ToString();
                    attr.Remark = r["remark"].ToString();
                    attrList.Add(attr);
                }
            }

            return attrList;
        }

        /// <summary>
        /// Moves one LED into a group by overwriting its groupId. Returns true only when exactly
        /// one row is updated, so an unknown id gives false.
        /// </summary>
        public bool AllocationGroup(string ledID, string groupId, DbConnection connection)
        {
            string strSql = "update led set groupId=@groupId where id=@id";
            DbParameter[] parameters = 
            {
                DbHelper.MakeInParameter("@id",DbType.String,64,ledID),
                DbHelper.MakeInParameter("@groupId",DbType.String,64,groupId)
            };

            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);



        }

        /// <summary>
        /// Overwrites every column of one attribute row, ledId included, so the attribute can be
        /// moved to another LED. Returns true only when exactly one row changes.
        /// </summary>
        public bool ModifyAttribute(LEDAttributeModel attr, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update led_attribute set ");
            strSql.Append("ledId=@ledId,name=@name,value=@value,remark=@remark ");
            strSql.Append("where id = @id");

            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@id",DbType.String,64,attr.Id),
                DbHelper.MakeInParameter("@ledId",DbType.String,128,attr.LEDId),
                DbHelper.MakeInParameter("@name",DbType.String,64,attr.Name),
                DbHelper.MakeInParameter("@value",DbType.String,64,attr.Value),
                DbHelper.MakeInParameter("@remark",DbType.String,64,attr.Remark)
            };

            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);

        }

        /// <summary>
        /// Deletes only the led row. Its led_attribute rows stay until DeleteAttribute is called
        /// with the same id.
        /// </summary>
        public bool DeleteLED(string ledId, DbConnection connection)
        {
            string strSql = "delete from led where id = @id";

            DbParameter[] parameters = 
            {
                DbHelper.MakeInParameter("@id",DbType.String,64,ledId)
            };

            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);


        }

        /// <summary>
        /// Removes all attributes of one LED. It returns false when the LED had no attributes, so
        /// false here does not mean the call failed.
        /// </summary>
        public bool DeleteAttribute(string ledId, DbConnection connection)
        {
            string strSql = "delete from led_attribute where ledId = @ledId";

            DbParameter[] parameters = 
            {
                DbHelper.MakeInParameter("@ledId",DbType.String,64,ledId)
            };

            return 0 < DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);


        }

        /// <summary>
        /// Inserts one attribute for attr.LEDId and returns its generated id, or an empty string
        /// when the insert does not affect exactly one row.
        /// </summary>
        public string AddAttribute(LEDAttributeModel attr, DbConnection connection)
        {

            attr.Id = NewID();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into led_attribute ( ");
            strSql.Append("id,ledId,name,value,remark) ");
            strSql.Append("values (");
            strSql.Append("@id,@ledId,@name,@value,@remark ) ");

            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@id",DbType.String,64,attr.Id),
                DbHelper.MakeInParameter("@ledId",DbType.String,128,attr.LEDId),
                DbHelper.MakeInParameter("@name",DbType.String,64,attr.Name),
                DbHelper.MakeInParameter("@value",DbType.String,64,attr.Value),
                DbHelper.MakeInParameter("@remark",DbType.String,64,attr.Remark)
            };

            int result = RendaDex.DBUtility.DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);

            if (result == 1)
                return attr.Id;
            else
                return string.Empty;
        }

        /// <summary>
        /// 修改LED基本信息，不包括所属组
        /// </summary>
        /// <param name="led"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public bool Modify(LEDModel led, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update led set ");
            strSql.Append("name=@name,deviceId=@deviceId,createTime=@createTime,groupId=@groupId  ");
            strSql.Append("where id=@id ");

            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@id",DbType.String,64,led.Id),
                DbHelper.MakeInParameter("@name",DbType.String,128,led.Name),
                DbHelper.MakeInParameter("@deviceId",DbType.String,64,led.DeviceId),
                DbHelper.MakeInParameter("@groupId",DbType.String,64,led.GroupId),
                DbHelper.MakeInParameter("@createTime",DbType.DateTime,64,led.CreateTime)
            };

            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);

        }

        /// <summary>
        /// Finds LEDs through their attribute named "ip" whose value equals the given address.
        /// Several LEDs can share an address, so a list is returned.
        /// </summary>
        public List<LEDModel> FindByIp(string ip, DbConnection connection)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select led.id,led.name,led.deviceId,led.createTime,led.groupId ");
            strSql.Append("from led  as led ");
            // Because of the join, an LED with two "ip" attribute rows holding the same value
            // appears twice in the result.
            strSql.Append("inner join led_attribute as ledAttr on led.id = ledAttr.ledId ");
            strSql.Append("where ledAttr.name=@LEDIP and ledAttr.value = @ip");

            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@ip",DbType.String,64,ip),
                DbHelper.MakeInParameter("@LEDIP",DbType.String,64,"ip"),
            };

            List<LEDModel> ledList = new List<LEDModel>();
            using (DbDataReader r = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), parameters))
            {
                while (r.Read())
                {
                    LEDModel led = new LEDModel();
                    led.Id = r["id"].ToString();
                    led.Name = r["name"].ToString();
                    led.DeviceId = r["deviceId"].ToString();
                    led.GroupId = r["groupId"].ToString();
                    led.CreateTime = DateTime.Parse(r["createTime"].ToString());
                    ledList.Add(led);
                }
            }

            return ledList;

        }

        #endregion
    }
}
