using LitJson;
using System.Collections.Generic;
using System.Linq;

public static class JsonDataObjectList
{
    extension(JsonData data)
    {
        /// <summary>
        /// An object's properties in source order; null when the value is not an object.
        /// </summary>
        public List<KeyValuePair<string, JsonData>> ObjectList => data.IsObject
            ? data.Keys.Select(k => new KeyValuePair<string, JsonData>(k, data[k])).ToList()
            : null;
    }
}
