// Json library stand-in: JsonMapper, which turns JSON text into a JsonData tree (parsed with System.Text.Json).
using System.Text.Json;

namespace LitJson
{
	public static class JsonMapper
	{
		static readonly JsonDocumentOptions Options = new JsonDocumentOptions
		{
			AllowTrailingCommas = true,
			CommentHandling = JsonCommentHandling.Skip,
		};

		/// <summary>
		/// The tree of the text; null for empty text or a JSON null. Malformed text throws JsonException.
		/// </summary>
		public static JsonData ToObject(string json)
		{
			if (string.IsNullOrWhiteSpace(json))
			{
				return null;
			}
			using (JsonDocument doc = JsonDocument.Parse(json.TrimStart('\uFEFF'), Options))
			{
				return JsonData.From(doc.RootElement);
			}
		}
	}
}
