using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Planet.Model.Network.Protobuf;
using Planet.Service.Network;
using ProtoBuf;
using protocol;
using Xunit;

namespace Planet.Tests.Protocol
{
	/// <summary>
	/// Every message type the game sends (its ProtoAction classes) or reads (its ProtoEventFactory)
	/// is filled field by field from 003's contracts, framed by WrldSerializer as the game frames it
	/// and read back by ProtoMessageSerializer: it must come back with every field equal.
	/// </summary>
	public class MessageRoundTripTests
	{
		private static readonly WrldSerializer Serializer = new WrldSerializer();

		public static IEnumerable<object[]> GameMessageTypes()
		{
			var game = typeof(ProtoAction).Assembly;
			var sent = game.GetTypes()
				.Where(t => typeof(ProtoAction).IsAssignableFrom(t) && !t.IsAbstract)
				.Select(t => ((ProtoAction)RuntimeHelpers.GetUninitializedObject(t)).ProtoActionType);
			var factory = new ProtoEventFactory();
			var read = Enum.GetValues(typeof(pMessage.Type)).Cast<pMessage.Type>().Where(t => Reads(factory, t));
			return sent.Concat(read).Distinct().OrderBy(t => t).Select(t => new object[] { t });
		}

		[Theory]
		[MemberData(nameof(GameMessageTypes))]
		public void MessageComesBackEqual(pMessage.Type type)
		{
			var sent = Fill(type);
			var stream = new MemoryStream();
			Serializer.SerializeWithLengthPrefix(stream, sent, typeof(pMessage), PrefixStyle.Fixed32BigEndian, 0);
			var bytes = stream.ToArray();

			stream.Position = 0;
			var received = ProtoMessageSerializer.Deserialize(stream);

			Assert.Equal(bytes.Length - 4, (bytes[0] << 24) | (bytes[1] << 16) | (bytes[2] << 8) | bytes[3]);
			Assert.Equal(Dump(sent), Dump(received));
			Assert.Null(ProtoMessageSerializer.Deserialize(stream));
		}

		private static bool Reads(ProtoEventFactory factory, pMessage.Type type)
		{
			try
			{
				return factory.Create(Fill(type)) != null;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// The message of the type with the field of that name (underscores aside) filled in.
		/// </summary>
		private static pMessage Fill(pMessage.Type type)
		{
			var message = new pMessage { type = type };
			var key = type.ToString().Replace("_", "").ToLowerInvariant();
			var field = Members(typeof(pMessage)).FirstOrDefault(p => p.Name.Replace("_", "").ToLowerInvariant() == key);
			if (field != null)
			{
				var counter = 0;
				field.SetValue(message, Make(field.PropertyType, ref counter, new List<Type>()));
			}

			return message;
		}

		private static IEnumerable<PropertyInfo> Members(Type type)
		{
			return type.GetProperties().Where(p => p.IsDefined(typeof(ProtoMemberAttribute)))
				.OrderBy(p => p.GetCustomAttribute<ProtoMemberAttribute>().Tag);
		}

		/// <summary>
		/// A value with every field set, each to a value of its own; a contract already being filled
		/// further up is left out, so nesting ends.
		/// </summary>
		private static object Make(Type type, ref int counter, List<Type> building)
		{
			counter++;
			if (type == typeof(int)) return counter;
			if (type == typeof(uint)) return (uint)counter;
			if (type == typeof(long)) return 5000000000L + counter;
			if (type == typeof(ulong)) return 5000000000UL + (ulong)counter;
			if (type == typeof(float)) return counter + 0.25f;
			if (type == typeof(double)) return counter + 0.125;
			if (type == typeof(bool)) return true;
			if (type == typeof(string)) return "s" + counter;
			if (type == typeof(byte[])) return new byte[] { (byte)counter, 0, 255 };
			if (type.IsEnum)
			{
				var values = Enum.GetValues(type);
				return values.GetValue(counter % values.Length);
			}

			if (building.Contains(type))
			{
				return null;
			}

			building.Add(type);
			var value = Activator.CreateInstance(type);
			foreach (var member in Members(type))
			{
				var memberType = member.PropertyType;
				if (memberType.IsGenericType && memberType.GetGenericTypeDefinition() == typeof(List<>))
				{
					var list = (IList)member.GetValue(value);
					for (var i = 0; i < 2; i++)
					{
						var item = Make(memberType.GetGenericArguments()[0], ref counter, building);
						if (item != null)
						{
							list.Add(item);
						}
					}
				}
				else
				{
					var memberValue = Make(memberType, ref counter, building);
					if (memberValue != null)
					{
						member.SetValue(value, memberValue);
					}
				}
			}

			building.Remove(type);
			return value;
		}

		/// <summary>
		/// Every field with its value and whether it is present, nested contracts and lists included.
		/// </summary>
		private static string Dump(object value)
		{
			var text = new StringBuilder();
			Dump(value, text);
			return text.ToString();
		}

		private static void Dump(object value, StringBuilder text)
		{
			if (value == null || value is string || value is byte[] || value.GetType().IsPrimitive || value.GetType().IsEnum)
			{
				text.Append(value is byte[] bytes ? Convert.ToBase64String(bytes) : value?.ToString() ?? "null");
				return;
			}

			if (value is IList list)
			{
				text.Append('[');
				foreach (var item in list)
				{
					Dump(item, text);
					text.Append(';');
				}

				text.Append(']');
				return;
			}

			text.Append('{');
			foreach (var member in Members(value.GetType()))
			{
				var specified = value.GetType().GetProperty(member.Name + "Specified");
				text.Append(member.Name).Append(specified != null && !(bool)specified.GetValue(value) ? "(absent)" : "").Append('=');
				Dump(member.GetValue(value), text);
				text.Append(',');
			}

			text.Append('}');
		}
	}
}
