/*
 * These tests check MyJson.Convert on raw JSON text. An array comes back as it is, an object
 * holding an array is unwrapped to that array, and any other object becomes an ErrorObject listing
 * its properties in source order. The typed form maps to the requested type, or gives an
 * ErrorProperty keyed "Error".
 */
using System.Collections.Generic;
using System.Linq;
using LitJson;
using Xunit;

public class MyJsonTests
{
    [Fact]
    public void ConvertUnwrapsArraysAndWrapsOtherObjects()
    {
        Assert.Equal("[1,2]", ((JsonData)MyJson.Convert("[1,2]")).ToJson());
        Assert.Equal("[3]", ((JsonData)MyJson.Convert("{\"items\":[3]}")).ToJson());
        var single = (ErrorObject)MyJson.Convert("{\"error\":\"denied\"}");
        Assert.Equal("error=\"denied\"", string.Join(",", single.Property.Select(p => p.Key + "=" + p.Value.ToJson())));
        var several = (ErrorObject)MyJson.Convert("{\"b\":1,\"a\":[2]}");
        Assert.Equal("b=1,a=[2]", string.Join(",", several.Property.Select(p => p.Key + "=" + p.Value.ToJson())));
        // An empty object gives null, not an empty ErrorObject.
        Assert.Null(MyJson.Convert("{}"));
        // Malformed text throws rather than being reported.
        Assert.ThrowsAny<JsonException>(() => MyJson.Convert("{bad"));
    }

    [Fact]
    public void ConvertToTypeMapsOrReportsError()
    {
        Assert.Equal(new List<int> { 1, 2 }, MyJson.Convert<List<int>>("[1,2]"));
        // A string element cannot map to int, so the typed form gives an error instead of
        // throwing.
        var error = (ErrorProperty)MyJson.Convert<List<int>>("[\"x\"]");
        Assert.Equal("Error", error.Key);
    }
}
