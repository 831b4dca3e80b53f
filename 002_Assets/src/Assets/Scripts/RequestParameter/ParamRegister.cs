/*
 * Holds registration values as public string fields, one form field each when passed through
 * ParameterTool.ConvertToWWWForm.
 */
namespace Velnelix.RequestParameter{
    public class ParamRegister
    {
		public string member_name;
        public string language;
        public string timezone;
        public string first_unit_type;
		public string terminal_type;
		public string terminal_info;
		public string device_token;
    }
}
