// Stand-in for MiniJSON: Json.Serialize and Json.Deserialize over System.Text.Json. Deserialize
// gives Dictionary<string, object>, List<object>, long, double, string, bool or null (null also
// for text that is not JSON); Serialize writes dictionaries, lists, strings, numbers, bools and
// null, and any other value as its ToString() text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize( string json )
		{
			if( json == null ) return null;
			try
			{
				using( JsonDocument doc = JsonDocument.Parse( json ) ) return Read( doc.RootElement );
			}
			catch( JsonException )
			{
				return null;
			}
		}

		private static object Read( JsonElement e )
		{
			switch( e.ValueKind )
			{
			case JsonValueKind.Object:
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach( JsonProperty p in e.EnumerateObject() ) dict[p.Name] = Read( p.Value );
				return dict;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach( JsonElement item in e.EnumerateArray() ) list.Add( Read( item ) );
				return list;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number:
				long l;
				if( e.GetRawText().IndexOfAny( new char[] { '.', 'e', 'E' } ) < 0 && e.TryGetInt64( out l ) ) return l;
				return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			}
			return null;
		}

		public static string Serialize( object obj )
		{
			using( MemoryStream stream = new MemoryStream() )
			{
				JsonWriterOptions options = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
				using( Utf8JsonWriter writer = new Utf8JsonWriter( stream, options ) ) Write( writer, obj );
				return Encoding.UTF8.GetString( stream.ToArray() );
			}
		}

		private static void Write( Utf8JsonWriter w, object value )
		{
			if( value == null ) { w.WriteNullValue(); return; }
			if( value is string ) { w.WriteStringValue( (string)value ); return; }
			if( value is char ) { w.WriteStringValue( value.ToString() ); return; }
			if( value is bool ) { w.WriteBooleanValue( (bool)value ); return; }
			IDictionary dict = value as IDictionary;
			if( dict != null )
			{
				w.WriteStartObject();
				foreach( DictionaryEntry e in dict )
				{
					w.WritePropertyName( e.Key.ToString() );
					Write( w, e.Value );
				}
				w.WriteEndObject();
				return;
			}
			IList list = value as IList;
			if( list != null )
			{
				w.WriteStartArray();
				foreach( object item in list ) Write( w, item );
				w.WriteEndArray();
				return;
			}
			if( value is Enum ) { w.WriteStringValue( value.ToString() ); return; }
			if( value is int || value is long || value is short || value is sbyte || value is byte || value is ushort || value is uint )
			{
				w.WriteNumberValue( Convert.ToInt64( value, CultureInfo.InvariantCulture ) );
				return;
			}
			if( value is ulong ) { w.WriteNumberValue( (ulong)value ); return; }
			if( value is float || value is double || value is decimal )
			{
				double d = Convert.ToDouble( value, CultureInfo.InvariantCulture );
				if( double.IsNaN( d ) || double.IsInfinity( d ) ) { w.WriteStringValue( d.ToString( CultureInfo.InvariantCulture ) ); return; }
				if( value is float ) w.WriteRawValue( ((float)value).ToString( "R", CultureInfo.InvariantCulture ) );
				else if( value is decimal ) w.WriteNumberValue( (decimal)value );
				else w.WriteNumberValue( d );
				return;
			}
			w.WriteStringValue( value.ToString() );
		}
	}
}
