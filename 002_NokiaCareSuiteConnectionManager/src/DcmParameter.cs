using System;


namespace Nokia.CareSuite.ConnectionManager
{
	/// <summary>
	/// DCM data object for parameter value exposed from data assembly.
	/// </summary>
	public class DcmParameter
	{
		#region Public properties

		private string name;
		/// <summary>
		/// internal name of the parameter
		/// </summary>
		public string Name
		{
			get { return this.name; }
			internal set 
			{
				this.name = value;
			}
		}

		private string friendlyName;
		/// <summary>
		/// Friendly name of the parameter
		/// </summary>
		public string FriendlyName
		{
			get { return this.friendlyName; }
			internal set
			{
				this.friendlyName = value;
			}
		}

		private string description;
		/// <summary>
		/// Description of the parameter
		/// </summary>
		public string Description
		{
			get { return this.description; }
			internal set
			{
				this.description = value;
			}
		}

		private string type;
		/// <summary>
		/// Accessor for the StrType property <see cref="StrType"/>
		/// </summary>
		public string StrType
		{
			get { return this.type; }
			internal set
			{
				this.type = value;
			}
		}

		private string defaultValue;
		/// <summary>
		/// Default value of the parameter
		/// </summary>
		public string DefaultValue
		{
			get { return this.defaultValue; }
			internal set
			{
				this.defaultValue = value;
			}
		}

		private string currentValue;
		/// <summary>
		/// Current value of the parameter
		/// </summary>
		public string CurrentValue
		{
			get { return this.currentValue; }
			// Unlike the other properties, this setter is public, so a consumer can change the
			// current value on the copy it holds.
			set
			{
				this.currentValue = value;
			}
		}

		private ValueLimits limits2;
		/// <summary>
		/// Accessor for the Limits2 property <see cref="Limits2"/>.
		/// </summary>
		public ValueLimits Limits2
		{
			get { return this.limits2; }
			internal set
			{
				this.limits2 = value;
			}
		}

		private string limits;
		/// <summary>
		/// Value limits of the parameter. For example: 
		///      strings, numbers, IP Address.
		/// Select from drop box.
		/// Number, range: 0-59.
		/// String, up to 32 chars.
		/// </summary>
		public string Limits
		{
			get { return this.limits; }
			internal set
			{
				this.limits = value;
			}
		}

		/// <summary>
		/// Is parameter readonly.
		/// Only internal code can set this property.
		/// </summary>
		public bool IsReadOnly
		{
			// Only SetReadonly changes the backing field.
			get { return this.readOnly; }
		}
		#endregion

		#region Private properties
		private bool readOnly;
		/// <summary>
		/// Internal method to set readonly. 
		/// Not accessible to DCM consumer, because DcmParameter
		/// objects are passed to consumers process in a clone.
		/// </summary>
		/// <param name="readOnly">Read only</param>
		internal void SetReadonly(bool readOnly)
		{
			// The field starts as false, so a new parameter is writable until this is called with
			// true.
			this.readOnly = readOnly;
		}

		/// <summary>
		/// Internal method to create a clone from this object.
		/// Clone object will not have the read only proerty set.
		/// </summary>
		/// <returns>DcmParameter clone object.</returns>
		internal DcmParameter Clone()
		{
			// Shallow copy: reference-typed fields end up shared with the original instead of
			// being duplicated.
			return (DcmParameter)this.MemberwiseClone();
		}


		/// <summary>
		/// Throws exception if readonly true
		/// </summary>
		private void ReadonlyCheck()
		{
			// Throws only after SetReadonly(true); a false value lets the caller proceed.
			if (this.readOnly)
			{
				throw new ObjectIsReadOnlyException("DcmParameter object is readonly.");
			}
		}

		#endregion
	}

}
