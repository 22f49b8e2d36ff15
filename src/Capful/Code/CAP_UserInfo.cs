/*
 * Plain data holder for one user record: IDs, a computer limit, a type code and a list of machine
 * codes, each exposed as a read-write property over a private field.
 */
using System.Collections.Generic;

namespace Capful.Code
{ 
    /// <summary>
    /// 用户信息类，该对象描述了一个用户
    /// </summary>
    public class CAP_UserInfo
    {
        string user_id;
        string user_wx_id;
        int post_computer_limit;
        int post_type;
        List<string> post_machine_code;
        /// <summary>
        /// Leaves the strings and the list null and the ints 0.
        /// </summary>
        public CAP_UserInfo() { }
        public CAP_UserInfo(string user_id, string user_wx_id, int post_computer_limit, int post_type, List<string> post_machine_code)
        {
            this.user_id = user_id;
            this.user_wx_id = user_wx_id;
            this.post_computer_limit = post_computer_limit;
            this.post_type = post_type;
            // Stores the caller's list reference, so later changes to that list show through
            // Post_Machine_Code.
            this.post_machine_code = post_machine_code;
        }
        public string User_ID { get { return user_id; } set { user_id = value; } }
        public string User_WX_ID { get { return user_wx_id; } set { user_wx_id = value; } }
        public int Post_Computer_Limit { get { return post_computer_limit; } set { post_computer_limit = value; } }
        public int Post_Type { get { return post_type; } set { post_type = value; } }
        public List<string> Post_Machine_Code { get { return post_machine_code; } set { post_machine_code = value; } }
    }
}
