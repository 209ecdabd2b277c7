/*
 * Pairs the members inherited from baseinfo with a Data object that holds a single phone-number
 * string.
 */
namespace Common
{
    public class projectPhone : baseinfo
    {
        private proPhone data;
        public proPhone Data
        {
            get { return data; }
            set { data = value; }
        }
    }

    public class proPhone
    {
        private string sub_tel;
        public string Sub_Tel
        {
            get { return sub_tel; }
            set { sub_tel = value; }
        }
    }
}
