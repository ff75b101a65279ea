/*
 * Defines the wire message for a crafting recipe, serialized with protobuf-net: the id, category,
 * workbench flag and result are required fields, ingredients is a repeated field, and
 * check_metadata is an optional field marked obsolete. The optional field is held as a nullable
 * bool, so "never set" can be told apart from false. The Specified property and the
 * ShouldSerialize/Reset methods all read or change that nullable. An extension object keeps fields
 * this class does not declare.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
namespace protocol
{
	[Serializable]
	[ProtoContract(Name="pCraftingRecipe")]
	public class pCraftingRecipe : IExtensible
	{
		/// <summary>
		/// Each member's ProtoEnum Value is the number written on the wire, running from 0 (BLOCK)
		/// to 8 (FOOD).
		/// </summary>
		[ProtoContract(Name="pCraftingRecipeCategory")]
		public enum pCraftingRecipeCategory
		{
			[ProtoEnum(Name="RECIPE_CATEGORY_BLOCK", Value=0)]
			RECIPE_CATEGORY_BLOCK,
			[ProtoEnum(Name="RECIPE_CATEGORY_REDSTONE", Value=1)]
			RECIPE_CATEGORY_REDSTONE,
			[ProtoEnum(Name="RECIPE_CATEGORY_TRANSPORT", Value=2)]
			RECIPE_CATEGORY_TRANSPORT,
			[ProtoEnum(Name="RECIPE_CATEGORY_MISCELLANEOUS", Value=3)]
			RECIPE_CATEGORY_MISCELLANEOUS,
			[ProtoEnum(Name="RECIPE_CATEGORY_TOOLS", Value=4)]
			RECIPE_CATEGORY_TOOLS,
			[ProtoEnum(Name="RECIPE_CATEGORY_COMBAT", Value=5)]
			RECIPE_CATEGORY_COMBAT,
			[ProtoEnum(Name="RECIPE_CATEGORY_BREWING", Value=6)]
			RECIPE_CATEGORY_BREWING,
			[ProtoEnum(Name="RECIPE_CATEGORY_MATERIALS", Value=7)]
			RECIPE_CATEGORY_MATERIALS,
			[ProtoEnum(Name="RECIPE_CATEGORY_FOOD", Value=8)]
			RECIPE_CATEGORY_FOOD
		}
		private int _id;
		private pCraftingRecipe.pCraftingRecipeCategory _category;
		private bool _requires_workbench;
		private pItemStack _result;
		/// <summary>
		/// There is no setter, so deserialization adds items to this same list; a recipe with no
		/// ingredients ends up as an empty list, not null.
		/// </summary>
		private readonly List<pItemStack> _ingredients = new List<pItemStack>();
		/// <summary>
		/// Null means the field was never set, and in that state it is not serialized.
		/// </summary>
		private bool? _check_metadata;
		private IExtension extensionObject;
		[ProtoMember(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
		public int id
		{
			get
			{
				return this._id;
			}
			set
			{
				this._id = value;
			}
		}
		[ProtoMember(2, IsRequired=true, Name="category", DataFormat=DataFormat.TwosComplement)]
		public pCraftingRecipe.pCraftingRecipeCategory category
		{
			get
			{
				return this._category;
			}
			set
			{
				this._category = value;
			}
		}
		[ProtoMember(3, IsRequired=true, Name="requires_workbench", DataFormat=DataFormat.Default)]
		public bool requires_workbench
		{
			get
			{
				return this._requires_workbench;
			}
			set
			{
				this._requires_workbench = value;
			}
		}
		[ProtoMember(4, IsRequired=true, Name="result", DataFormat=DataFormat.Default)]
		public pItemStack result
		{
			get
			{
				return this._result;
			}
			set
			{
				this._result = value;
			}
		}
		[ProtoMember(5, Name="ingredients", DataFormat=DataFormat.Default)]
		public List<pItemStack> ingredients
		{
			get
			{
				return this._ingredients;
			}
		}
		[ProtoMember(6, IsRequired=false, Name="check_metadata", DataFormat=DataFormat.Default), Obsolete]
		public bool check_metadata
		{
			get
			{
				// An unset field reads as false.
				return this._check_metadata ?? false;
			}
			set
			{
				this._check_metadata = new bool?(value);
			}
		}
		[XmlIgnore, Browsable(false)]
		public bool check_metadataSpecified
		{
			get
			{
				return this._check_metadata != null;
			}
			set
			{
				// This acts only when the requested state differs from the current one. Example:
				// the field is unset and this is set to true, so the getter yields false and the
				// field becomes explicitly false. Setting it to false clears the field back to
				// null.
				if (value == (this._check_metadata == null))
				{
					this._check_metadata = (value ? new bool?(this.check_metadata) : default(bool?));
				}
			}
		}
		/// <summary>
		/// protobuf-net finds this method and Resetcheck_metadata by their naming pattern.
		/// </summary>
		private bool ShouldSerializecheck_metadata()
		{
			return this.check_metadataSpecified;
		}
		private void Resetcheck_metadata()
		{
			this.check_metadataSpecified = false;
		}
		/// <summary>
		/// When createIfMissing is true, the extension storage is created on first request.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
