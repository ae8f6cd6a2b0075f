/*
 * Tests utility helpers. EnumConverter maps enum members to and from their integer values and
 * AdditionalValue attributes. StructConverter marshals a packed struct to bytes and back.
 * CloningHelper does binary and public-member cloning and compares object state. The enums and
 * types declared first are fixtures for these tests.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Seldavik.Api.Utils;
using Seldavik.Api.Utils.Attributes;
using Seldavik.Api.Utils.Exceptions;
using Seldavik.Api.Utils.Helpers;
using Xunit;

namespace Seldavik.Api.Utils.Tests
{
  /// <summary>
  /// Declares string as the type that this enum's attached values convert to.
  /// </summary>
  [AdditionalValueType(typeof(string))]
  public enum Unit
  {
    [AdditionalValue("mV/V")] MilliVoltPerVolt = 1,
    [AdditionalValue("V")] Volt = 2,
  }

  /// <summary>
  /// Both members carry the same attached value, 7 as an int, so a reverse lookup is ambiguous.
  /// </summary>
  [AdditionalValueType(typeof(int))]
  public enum Twice
  {
    [AdditionalValue("7")] First = 1,
    [AdditionalValue("7")] Second = 2,
  }

  /// <summary>
  /// No attributes at all, for the missing-attribute error paths.
  /// </summary>
  public enum Plain { A = 1 }

  /// <summary>
  /// Pack = 1 removes padding: 2 bytes of Id, 4 of Length and 8 of Tag make 14. ByValTStr with
  /// SizeConst 8 is a fixed in-place 8-byte field.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack = 1)]
  public struct Header
  {
    public ushort Id;
    public int Length;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)] public string Tag;
  }

  [Serializable]
  public class Node
  {
    public string Name { get; set; }
    public List<Node> Children { get; set; } = new List<Node>();
  }

  public class UtilsTests
  {
    [Fact]
    public void EnumsConvertToAndFromTheirAttachedValues()
    {
      Assert.Equal(Unit.Volt, EnumConverter<Unit>.ToEnumFromValue(2));
      Assert.Equal(Unit.MilliVoltPerVolt, EnumConverter<Unit>.ToEnumFromAdditionalValue("mV/V"));
      Assert.Equal("V", EnumConverter<Unit>.ToAdditionalValueFromValue(2));
      Assert.Equal(1, EnumConverter<Unit>.ToValueFromAdditionalValue("mV/V"));
      Assert.Equal(new List<string> { "mV/V", "V" }, EnumConverter<Unit>.GetAdditionalValues());
      Assert.True(EnumConverter<Unit>.HasAdditionalValue("V"));
      Assert.False(EnumConverter<Unit>.HasAdditionalValue("A"));
      Assert.Equal("V", Unit.Volt.GetAdditionalValue());
      Assert.Equal(2, Unit.Volt.GetValue());
      // 9 is not a defined value, so the supplied default is returned instead of throwing.
      Assert.Equal(Unit.Volt, EnumConverter<Unit>.ToEnumFromValue(9, Unit.Volt));
    }

    [Fact]
    public void EnumConversionErrors()
    {
      Assert.Throws<ConversionFailedException>(() => EnumConverter<Unit>.ToEnumFromValue(9));
      // A byte is rejected with ArgumentException rather than a conversion failure, because the
      // enum's underlying type is int.
      Assert.Throws<ArgumentException>(() => EnumConverter<Unit>.ToEnumFromValue((byte)1));
      Assert.Throws<ConversionFailedException>(() => EnumConverter<Unit>.ToEnumFromAdditionalValue("kg"));
      // The value 7 matches two members, and the duplicate-attribute error arrives wrapped as the
      // inner exception.
      var duplicate = Assert.Throws<ConversionFailedException>(() => EnumConverter<Twice>.ToEnumFromAdditionalValue(7));
      Assert.IsType<DuplicateAttributeException>(duplicate.InnerException);
      // The collection call throws AttributeNotFoundException directly, while the per-member
      // extension below wraps its failure in ConversionFailedException.
      Assert.Throws<AttributeNotFoundException>(() => EnumConverter<Plain>.GetAdditionalValues());
      Assert.Throws<ConversionFailedException>(() => Plain.A.GetAdditionalValue());
    }

    [Fact]
    public void StructsConvertToAndFromBytes()
    {
      var bytes = StructConverter.StructToBytes(new Header { Id = 0x0102, Length = 5, Tag = "TEDS" });
      Assert.Equal(14, bytes.Length);
      // On this little-endian layout, 0x0102 is stored low byte first as 2, 1, and Length follows
      // at offset 2 with no gap.
      Assert.Equal(new byte[] { 2, 1, 5, 0, 0, 0 }, new ArraySegment<byte>(bytes, 0, 6));
      var back = StructConverter.BytesToStruct<Header>(bytes);
      Assert.Equal(0x0102, back.Id);
      Assert.Equal(5, back.Length);
      Assert.Equal("TEDS", back.Tag);
    }

    [Fact]
    public void ObjectsCloneDeeply()
    {
      var tree = new Node { Name = "root", Children = { new Node { Name = "leaf" } } };
      var binary = CloningHelper.DeepClone(tree);
      var json = CloningHelper.DeepClonePublicMembers(tree);
      Assert.NotSame(tree.Children[0], binary.Children[0]);
      Assert.Equal("leaf", json.Children[0].Name);
      // State comparison goes by content, not reference, so a fresh clone counts as equal until a
      // nested value changes.
      Assert.True(CloningHelper.IsSameObjectState(tree, json));
      json.Children[0].Name = "changed";
      Assert.False(CloningHelper.IsSameObjectState(tree, json));
      // The original leaf keeps its name, so changing the clone did not reach the source tree.
      Assert.Equal("leaf", tree.Children[0].Name);
    }
  }
}
