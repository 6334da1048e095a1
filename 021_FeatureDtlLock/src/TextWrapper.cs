/*
 * Holds a single mutable string that callers read or replace through Text; the constructor sets
 * the first value, which may be null.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using System.Runtime.CompilerServices;
using Utility;

internal class TextWrapper
{
	private string text;

	public string Text
	{
		get
		{
			return this.text;
		}
		set
		{
			this.text = value;
		}
	}

	public TextWrapper(string text)
	{
		this.text = text;
	}
}
