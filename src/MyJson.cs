/*
 * Parses JSON text with LitJson and sorts the result into shapes that callers branch on. An array
 * comes back as JsonData, and an object whose single member holds an array comes back as that
 * array. Any other object with members is wrapped as an ErrorObject listing its key/value pairs.
 * The generic overload maps straight to T and returns an ErrorProperty instead of throwing when
 * mapping fails.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

public struct ErrorProperty
{
    public string Key { get; set; }
    public JsonData Value { get; set; }
}
public class ErrorObject 
{
    public ErrorObject(List<ErrorProperty> property)
    {
        this.Property = property;
    }
    public List<ErrorProperty> Property { get; set; }
}

public class MyJson
{
    public static object Convert(string content)
    {
        JsonData data = JsonMapper.ToObject(content);
        if (data.IsArray)
        {
            return data;
        }
        else //Object
        {
            // An object with no members matches neither branch and falls through to return null.
            if (data.ObjectList != null 
                    && data.ObjectList.Count == 1)
            {
                // Example: {"items":[1,2]} returns the [1,2] array, while {"code":5} becomes an
                // ErrorObject holding one property.
                JsonData value = data.ObjectList[0].Value;
                
                if (value.GetJsonType() == JsonType.Array)
                {
                    return value;
                }
                else
                {
                    List<ErrorProperty> properties = new List<ErrorProperty>();
                    for (int i = 0; i < data.ObjectList.Count; ++i)
                    {
                        properties.Add(new ErrorProperty()
                        {
                            Key = data.ObjectList[i].Key,
                            Value = data.ObjectList[i].Value
                        });
                    }
                    return new ErrorObject(properties);
                }
                
            }
            else if (data.ObjectList != null
                    && data.ObjectList.Count > 1)
            {
                
                List<ErrorProperty> properties = new List<ErrorProperty>();
                for (int i = 0; i < data.ObjectList.Count; ++i)
                {
                    properties.Add(new ErrorProperty() {
                       Key = data.ObjectList[i].Key,
                       Value = data.ObjectList[i].Value 
                    });
                }
                return new ErrorObject(properties);
            }
        }

        return null;
        
        
    }

    public static object Convert<T>(string content)
    {
        try
        {
            return JsonMapper.ToObject<T>(content);
        }
        catch
        {
            // The return type is object, so callers must check whether they got a T or this
            // ErrorProperty.
            return new ErrorProperty(){ Key = "Error", Value = "Convert Json Error" };
        }

    }
}
