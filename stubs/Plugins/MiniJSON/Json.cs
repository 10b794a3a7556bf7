// Stand-in for MiniJSON (Json.Deserialize): a JSON parser giving Dictionary<string, object>, List<object>, long, double, string, bool and null; null for text that is not JSON.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;
			Parser p = new Parser(json);
			try
			{
				object value = p.ParseValue();
				p.SkipWhite();
				return p.AtEnd ? value : null;
			}
			catch (FormatException)
			{
				return null;
			}
		}

		private class Parser
		{
			private readonly string _s;
			private int _i;

			public Parser(string s)
			{
				_s = s;
			}

			public bool AtEnd
			{
				get { return _i >= _s.Length; }
			}

			public void SkipWhite()
			{
				while (!AtEnd && char.IsWhiteSpace(_s[_i]))
					_i++;
			}

			private char _Next()
			{
				if (AtEnd)
					throw new FormatException("unexpected end");
				return _s[_i++];
			}

			private void _Expect(string word)
			{
				if (string.CompareOrdinal(_s, _i, word, 0, word.Length) != 0)
					throw new FormatException("expected " + word);
				_i += word.Length;
			}

			public object ParseValue()
			{
				SkipWhite();
				char c = AtEnd ? '\0' : _s[_i];
				switch (c)
				{
				case '{': return _ParseObject();
				case '[': return _ParseArray();
				case '"': return _ParseString();
				case 't': _Expect("true"); return true;
				case 'f': _Expect("false"); return false;
				case 'n': _Expect("null"); return null;
				default:
					if (c == '-' || char.IsDigit(c))
						return _ParseNumber();
					throw new FormatException("unexpected " + c);
				}
			}

			private Dictionary<string, object> _ParseObject()
			{
				Dictionary<string, object> obj = new Dictionary<string, object>();
				_i++;
				SkipWhite();
				if (!AtEnd && _s[_i] == '}')
				{
					_i++;
					return obj;
				}
				while (true)
				{
					SkipWhite();
					if (AtEnd || _s[_i] != '"')
						throw new FormatException("expected a name");
					string name = _ParseString();
					SkipWhite();
					if (_Next() != ':')
						throw new FormatException("expected :");
					obj[name] = ParseValue();
					SkipWhite();
					char c = _Next();
					if (c == '}')
						return obj;
					if (c != ',')
						throw new FormatException("expected , or }");
				}
			}

			private List<object> _ParseArray()
			{
				List<object> list = new List<object>();
				_i++;
				SkipWhite();
				if (!AtEnd && _s[_i] == ']')
				{
					_i++;
					return list;
				}
				while (true)
				{
					list.Add(ParseValue());
					SkipWhite();
					char c = _Next();
					if (c == ']')
						return list;
					if (c != ',')
						throw new FormatException("expected , or ]");
				}
			}

			private string _ParseString()
			{
				StringBuilder sb = new StringBuilder();
				_i++;
				while (true)
				{
					char c = _Next();
					if (c == '"')
						return sb.ToString();
					if (c != '\\')
					{
						sb.Append(c);
						continue;
					}
					c = _Next();
					switch (c)
					{
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'u':
						if (_i + 4 > _s.Length)
							throw new FormatException("bad \\u escape");
						sb.Append((char)int.Parse(_s.Substring(_i, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
						_i += 4;
						break;
					default: sb.Append(c); break;
					}
				}
			}

			private object _ParseNumber()
			{
				int start = _i;
				while (!AtEnd && "+-0123456789.eE".IndexOf(_s[_i]) >= 0)
					_i++;
				string number = _s.Substring(start, _i - start);
				long l;
				if (number.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && long.TryParse(number, NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
					return l;
				double d;
				if (double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
					return d;
				throw new FormatException("bad number " + number);
			}
		}
	}
}
