using System;
using System.Collections.Generic;

namespace DashFire
{
    /// <summary>
    /// The player's level and resources, as the server sent them.
    /// </summary>
    public class RoleData
    {
        private static readonly RoleData _own = new RoleData();

        public int Lv;
        private List<AwardData> _resources = new List<AwardData>();

        public static RoleData Own()
        {
            return _own;
        }

        /// <summary>
        /// Resources come in the award string form, "type,id,num;type,id,num".
        /// </summary>
        public void Init(Dictionary<string, object> data)
        {
            Lv = Convert.ToInt32(data["lv"]);
            _resources = AwardSystem.GetAwardListByTypeIdAndNum(data["resources"].ToString());
        }

        public int GetResource(AwardType type, int id)
        {
            AwardData own = _resources.Find(a => a.type == type && a.id == id);
            return own != null ? own.num : 0;
        }

        /// <summary>
        /// An attribute grown to that level, from the growth table Resources/role_grow.json.
        /// </summary>
        public static float GetGrowAttri(int lv, string attriName)
        {
            Dictionary<string, object> table = DataService.GetData("role_grow.json") as Dictionary<string, object>;
            Dictionary<string, object> row = table[lv.ToString()] as Dictionary<string, object>;
            return Convert.ToSingle(row[attriName]);
        }
    }
}
