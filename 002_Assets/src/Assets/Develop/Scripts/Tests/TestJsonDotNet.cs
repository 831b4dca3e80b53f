/*
 * Deserializes a fixed JSON string into TestClass with Json.NET and logs each field.
 */
using UnityEngine;

namespace Velnelix.Test
{
    public class TestJsonDotNet : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
            // The quoted "1" and "3" go into int fields and the number 2 into a string field; var4
            // is missing from the text, so it logs 0.
            string json = "{\"var1\": \"1\", \"var2\": 2, \"var3\": \"3\"}";

            TestClass result = Newtonsoft.Json.JsonConvert.DeserializeObject<TestClass>(json);

            Debug.Log("var1: " + result.var1);
            Debug.Log("var2: " + result.var2);
            Debug.Log("var3: " + result.var3);
            Debug.Log("var4: " + result.var4);
        }

        // Update is called once per frame
        void Update()
        {

        }
    }

    public class TestClass
    {
        public int var1;
        public string var2;
        public int var3;
        public int var4;
    }
}
