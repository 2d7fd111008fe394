// Stand-in for JsonFx.Json, which NuGet doesn't serve: hands on to System.Text.Json, public fields
// included.
using System.IO;
using System.Text.Json;

namespace JsonFx.Json
{
	public static class JsonReader
	{
		public static T Deserialize<T>(string value)
		{
			return JsonSerializer.Deserialize<T>(value, new JsonSerializerOptions { IncludeFields = true });
		}
	}

	public class JsonWriterSettings
	{
		public bool PrettyPrint;
	}

	public class JsonDataWriter
	{
		JsonWriterSettings settings;

		public JsonDataWriter(JsonWriterSettings settings) { this.settings = settings; }

		public void Serialize(TextWriter output, object data)
		{
			output.Write(JsonSerializer.Serialize(data, data.GetType(), new JsonSerializerOptions { IncludeFields = true, WriteIndented = settings.PrettyPrint }));
		}
	}
}
