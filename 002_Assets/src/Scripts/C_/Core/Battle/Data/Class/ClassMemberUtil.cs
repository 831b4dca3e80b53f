using System;
using System.Reflection;

public static class ClassMemberUtil
{
    public static object GetMemberValue(object target, MemberInfo memberInfo)
    {
        switch (memberInfo.MemberType)
        {
            case MemberTypes.Field:
                return ((FieldInfo)memberInfo).GetValue(target);
            case MemberTypes.Property:
                return ((PropertyInfo)memberInfo).GetValue(target, null);
        }
        return null;
    }

    public static void SetMemberValue(object target, MemberInfo memberInfo, object value)
    {
        switch (memberInfo.MemberType)
        {
            case MemberTypes.Field:
                FieldInfo fieldInfo = (FieldInfo)memberInfo;
                fieldInfo.SetValue(target, Convert.ChangeType(value, fieldInfo.FieldType));
                break;
            case MemberTypes.Property:
                PropertyInfo propertyInfo = (PropertyInfo)memberInfo;
                propertyInfo.SetValue(target, Convert.ChangeType(value, propertyInfo.PropertyType), null);
                break;
        }
    }
}
