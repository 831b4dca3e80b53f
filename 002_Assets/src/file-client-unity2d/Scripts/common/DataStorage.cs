/*
 * Adds a base64 layer to LocalStorage, so that chosen string fields inside a server payload are
 * encoded before saving and decoded after loading. Both directions find the payload through
 * getDataObj, which reflects over the concrete type's public instance fields and takes the first
 * one named item or items. They then walk it with doTransStr. Only fields whose names appear in
 * transStrFieldNames are rewritten, and while that list is null nothing changes. Data written by
 * saveToStr64 holds encoded text, so it is read back with loadFromStr64.
 */
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine;
/// <summary>
/// データ保存基本クラス
/// </summary>
public class DataStorage<T> : LocalStorage<T> where T: DataStorage<T>
{

    /// <summary>
    /// 特定のフィールドの文字列処理実行用のデリゲートの書き方.
    /// </summary>
    /// <param name="org">オリジナルの文字列.</param>
    public delegate string FuncTransString( string org );

    /// <summary>
    /// Names of string fields to transform, matched by name at any depth of the payload; while
    /// null, doTransStr returns at once.
    /// </summary>
    protected List<string> transStrFieldNames;

    /// <summary>
    /// bae64でエンコードされたstring型のデータを読み込む
    /// </summary>
    /// <returns>The from str6.</returns>
    public static T loadFromStr64()
    {
        T data = LoadFromJson();

        object obj = data.getDataObj();
        // A null payload, including an item or items field the JSON left null, gives a warning and
        // a null result instead of the data.
        if (obj != null)
        {
            data.transStr64ToStr(obj);
            return data;
        }
        Debug.LogWarning(string.Format("getDataObj()==null. type={0}.", typeof(T)));
        return default(T);
    }

    /// <summary>
    /// bae64でエンコードされたstring型のデータを保存する
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="responseData">Data.</param>
    public static void saveToStr64( ResponseData responseData )
    {
        // The reply JSON is parsed into T only to reach its payload, and the encoded result is
        // serialized back into responseData.json, so the caller's object also holds the encoded
        // text afterwards.
        T data =  JsonTools.jsonToObj<T>(responseData.json);        
        
        object obj = data.getDataObj();
        if (obj != null)
        {
            data.transStrToStr64(obj);
            // jsonデータを更新
            responseData.json = JsonTools.objToJson(data);
            // Written under T's StorageKey, the same key that loadFromStr64 reads through
            // LoadFromJson.
            responseData.save(StorageKey);
            return;
        }
        Debug.LogWarning(string.Format("getDataObj()==null. type={0}.", typeof(T)));
    }

    /// <summary>
    /// データの本体となるオブジェクトを取得する
    /// </summary>
    /// <returns>The data object.</returns>
    public object getDataObj()
    {
        // Only public instance fields count, so a payload held in a property or a non-public field
        // is not found.
        FieldInfo[] fields = this.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
        foreach (FieldInfo info in fields)
        {
            if (info.Name == "item" 
                || info.Name == "items" )
            {
                return info.GetValue(this);
            }
        }

        return null;
    }

    /// <summary>
    /// 特致のフィールドのみ、文字列をbase64でエンコードする.
    /// </summary>
    /// <param name="obj">Object to transfer.</param>
    public virtual void transStrToStr64(object obj)
    {
        doTransStr(obj, StringTools.strToStr64);
    }

    /// <summary>
    /// 特致のフィールドのみ、base64でエンコードされた文字列を解凍する.
    /// </summary>
    /// <param name="obj">Object.</param>
    public virtual void transStr64ToStr(object obj)
    {
        doTransStr(obj, StringTools.str64ToStr);
    }

    /// <summary>
    /// 文字列データトランスファー.
    /// </summary>
    /// <param name="obj">Object.</param>
    /// <param name="func">Func.</param>
    protected virtual void doTransStr( object obj, FuncTransString func )
    {
        if (null == transStrFieldNames)
            return;

        int index = 0;
        object value = null;
        // Lists have each element visited, other non-primitive, non-string fields are descended
        // into, and primitive and string fields reach the name check.
        FieldInfo[] fields = obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
        foreach (FieldInfo info in fields)
        {
            value = info.GetValue(obj);
            // Null fields are skipped, so an unset string or list stays as it is.
            if( value == null )
            {
                continue;
            }

            System.Type type = info.FieldType;

            // 配列の場合
            if (typeof(System.Collections.IList).IsAssignableFrom(type))
            {
                foreach (object val in (System.Collections.IList)value)
                {
                    // Elements are searched field by field as objects, so a list of plain strings
                    // is left unchanged, since string has no public instance fields.
                    doTransStr(val, func);
                }
            }
            // 配列でも基本クラスでも文字列でもない場合
            else if (!info.FieldType.IsPrimitive
                        && !typeof(string).IsAssignableFrom(type))
            {
                doTransStr(value, func);
            }
            else
            {
                // IndexOf gives -1 for unlisted names, so only listed fields are replaced in place
                // with func's result.
                index = transStrFieldNames.IndexOf(info.Name);
                if (index >= 0)
                {
                    info.SetValue(obj, func((string)value));
                }  
            }
        }
    }
}
