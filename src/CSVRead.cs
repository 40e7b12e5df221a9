/*
 * Turns a comma-separated TextAsset into a list of objects. The first row is the header, and each
 * header name is matched to a public field of T, whose value is set by converting the cell text to
 * the field's type.
 */
using UnityEngine;
using System;

using System.Collections.Generic; //使用List<>

using System.Reflection;

public class CSVRead
{
    // Instance(静态函数)，由此进入单件(Singleton)  
    private static CSVRead instance = null;
    /// <summary>
    /// Created lazily on first access and shared from then on.
    /// </summary>
    public static CSVRead Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CSVRead();
            }
            return instance;
        }
    }

    public List<T> ReadScvByTxt<T>(TextAsset txt) where T : new()
    {
        // Returns null when the header does not fit T; callers assign this result directly.
        return GenericLists<T>(Readcsv(txt));
        
    }

    //读取txt的数据
    List<List<string>> Readcsv(TextAsset txts)
    {
        List<List<string>> arrayscsv = new List<List<string>>();

        // Rows are split on '\r' only, so with "\r\n" line endings each later row starts with
        // '\n', which the Trim below removes.
        string[] rows = txts.text.Split('\r');

        for (int i = 0; i < rows.Length; i++)
        {
            string[] cells = rows[i].Split(',');
            arrayscsv.Add(new List<string>());
            foreach (string va in cells)
            {
                string val = va.Trim();
                arrayscsv[i].Add(val);
            }
        }
        return arrayscsv;
    }

    public static T PopulateEntityFromCollection<T>(T entity, List<List<string>> arrays) where T : new()
    {
        
        if (entity == null)
        {
            entity = new T();
        }

        Type type = typeof(T);
        PropertyInfo[] infos1 = type.GetProperties();
        foreach (PropertyInfo property in infos1)
        {
            foreach (string s in arrays[0])
            {
                if (s==property.Name)
                {             
                }
           
            }
        }
        return entity;
    }

    //根据类型自动装置类
    public List<T> GenericLists<T>(List<List<string>> arrays) where T : new()
    {
        List<T> list = new List<T>();

        Type type = typeof(T);

        FieldInfo[] infos1 = type.GetFields();

        // Needs a header plus at least one data row, and exactly as many header columns as T has
        // public fields, e.g. 12 for CTCC_Bean.
        if (arrays.Count > 1 && infos1.Length == arrays[0].Count)
        {
            // Starts at 1 because row 0 holds the field names.
            for (int j = 1; j < arrays.Count; j++)
            {
                T entity = new T();

                for (int i = 0; i < arrays[j].Count; i++)
                {
                    FieldInfo[] infos = type.GetFields();
                    foreach (FieldInfo mInfo in infos)
                    {
                        if (arrays[0][i] == mInfo.Name)
                        {
                            // The column's header name selects the field; Convert.ChangeType turns
                            // text such as "1" into int 1 for billingtype, and throws if the text
                            // cannot be converted.
                            mInfo.SetValue(entity, Convert.ChangeType(arrays[j][i], mInfo.FieldType));
                        }

                    }
                }
                list.Add(entity);
            }
            return list;
        }
        else
        {
            Debug.LogError("T is not fit to textasset's data, Please check txt is available for T");
            return null;
        }
    }
}
