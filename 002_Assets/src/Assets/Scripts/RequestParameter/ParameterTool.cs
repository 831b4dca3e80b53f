/*
 * Turns an object's public fields, inherited ones included, into a WWWForm by reflection, keyed by
 * field name.
 */
using UnityEngine;

namespace Velnelix.RequestParameter
{
	public class ParameterTool{
		public ParameterTool()
		{

		}

        public static WWWForm ConvertToWWWForm(object obj){
            WWWForm myForm = new WWWForm();
            var fields = obj.GetType().GetFields();
            var addLog = "added param: ";
            foreach(System.Reflection.FieldInfo f in fields){
                var val = f.GetValue(obj);
				if (val == null) continue;

				// Null values and int values of exactly -1 are left out, so -1 marks an unset int;
				// 0 and every other int are sent.
				if (val.GetType() == typeof(int) && (int)val == -1) continue;
				
                myForm.AddField(f.Name, val.ToString());
                addLog += string.Format("[ {0} : {1} ] , ", f.Name, f.GetValue(obj).ToString()); 
            }
            Debug.Log(addLog);
            return myForm;
        }
	}
}
