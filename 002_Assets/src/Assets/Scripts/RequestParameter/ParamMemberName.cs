/*
 * Carries a single member_name value as a request parameter object.
 */
namespace Velnelix.RequestParameter{
    public class ParamMemberName
    {
        public string member_name;
    }

}
