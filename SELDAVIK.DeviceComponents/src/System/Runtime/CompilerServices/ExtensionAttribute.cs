/*
 * Supplies the attribute type the C# compiler needs to compile extension methods such as those in
 * LinqEnumerable and XmlParamBaseExtensions.
 */
namespace System.Runtime.CompilerServices
{
	/// <summary>
	/// コンパイラが拡張メソッドを識別するためのマーカー
	/// 本来Linqのアセンブリで定義される型だが,
	/// 独立して動かすために最小定義を移植
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Assembly)]
	internal sealed class ExtensionAttribute : Attribute
	{
		public ExtensionAttribute()
		{
		}
	}
}
