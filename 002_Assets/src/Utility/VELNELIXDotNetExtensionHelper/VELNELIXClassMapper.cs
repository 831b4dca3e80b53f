/*
 * Copies values from a dictionary into an object's fields and properties by matching member names
 * through reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public class VELNELIXClassMapper
{
    /// <summary>
    /// Walks both public and non-public instance fields and properties. Null instance or null data
    /// returns without doing anything.
    /// </summary>
    public static void Map(object instance, IDictionary data)
    {
        if (instance == null) { return; }
        if (data == null) { return; }

        Type type = instance.GetType();

        // get all the fieldinfo/propertyinfo for a given object type
		MemberInfo[] members = type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        List<MemberInfo> allMembers = new List<MemberInfo>(members);
        allMembers.AddRange(type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
        members = allMembers.ToArray();
		
        foreach (var member in members)
        {
            switch (member.MemberType)
            {
                case MemberTypes.Field:
                    {
                        FieldInfo field = (FieldInfo)member;
                        if (data.Contains(field.Name))
                        {
                            // A nested dictionary is mapped recursively into the member's current
                            // value rather than assigned. If that value is null, the inner call
                            // returns without doing anything.
                            if (data[field.Name] is IDictionary)
                            {
                                Map(field.GetValue(instance), (IDictionary)data[field.Name]);
                                continue;
                            }
                            // Empty-string values are skipped, so the member keeps its value.
                            if(!ConvertDataType(data, field.Name, field.FieldType)){continue;}
							// A field is assigned only when the incoming value is not a list.
							if(!(data[field.Name] is IList)){
	                            field.SetValue(instance, Convert.ChangeType(data[field.Name],
	                                                                        field.FieldType));
							}
                        }
                    }
                    break;
                case MemberTypes.Property:
                    {
                        PropertyInfo property = (PropertyInfo)member;
                        if (data.Contains(property.Name))
                        {
                            if (data[property.Name] is IDictionary)
                            {
                                Map(property.GetValue(instance, null),
                                    (IDictionary)data[property.Name]);
                            }
                            else
                            {
                                if(!ConvertDataType(data, property.Name, property.PropertyType)){continue;}
								// For properties the list test checks the property's current
								// value, not the incoming data.
								if(!(property.GetValue(instance, null) is IList)){
	                                // Convert.ChangeType turns the string into the member type.
	                                // For example, "3" becomes 3 for an int.
	                                property.SetValue(instance, Convert.ChangeType(data[property.Name],
	                                                                               property.PropertyType),
	                                                  null);
								}
                            }
                        }
                    }
                    break;
                default:
                    throw new ArgumentException("MemberInfo is not of type FieldInfo or PropertyInfo",
                                      "member");
            }
        }
    }
    /// <summary>
    /// Returns false when the value's text is empty. For bool members it writes the converted value
    /// back into the caller's dictionary: "0" becomes false and any other text becomes true,
    /// including "false".
    /// </summary>
    private static bool ConvertDataType(IDictionary data, string memberName, Type memberType)
    {
        string value = data[memberName].ToString();
        if (value == string.Empty)
            return false;
        if (memberType == typeof(bool))
            data[memberName] = value == "0" ? false : true;
        return true;
    }

	/// <summary>
	/// Lists the names of public fields first, then public properties, using the default reflection
	/// lookups.
	/// </summary>
	public static List<string> GetClassFields(Type objType){
		FieldInfo[] fields = objType.GetFields();
		List<string> retList = new List<string>();
		foreach( FieldInfo item in fields ){
			retList.Add( item.Name );
		}
		PropertyInfo[] props = objType.GetProperties();
		foreach( PropertyInfo item in props ){
			retList.Add( item.Name );
		}
		return retList;
	}
}
