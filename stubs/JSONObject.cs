// Stands in for the JSONObject Unity asset (not the asset itself): the members the game calls,
// handing on to Newtonsoft.Json. list holds the elements of an array or the values of an object,
// this[key] is null for a missing key, str is set for a string and n for a number.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class JSONObject
{
    private readonly JToken token;
    public List<JSONObject> list = new List<JSONObject>();
    public string str;
    public float n;

    public JSONObject(string text)
        : this(JToken.ReadFrom(new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None }))
    {
    }

    private JSONObject(JToken token)
    {
        this.token = token;
        if (token is JContainer)
        {
            foreach (JToken child in token.Type == JTokenType.Object ? ((JObject)token).PropertyValues() : token.Children())
            {
                list.Add(new JSONObject(child));
            }
        }
        else if (token.Type == JTokenType.String)
        {
            str = (string)token;
        }
        else if (token.Type == JTokenType.Integer || token.Type == JTokenType.Float)
        {
            n = (float)token;
        }
    }

    public JSONObject this[string key]
    {
        get
        {
            JToken value = token.Type == JTokenType.Object ? token[key] : null;
            return value == null ? null : new JSONObject(value);
        }
    }
}
