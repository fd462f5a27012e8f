/*
 * Maps a database table row, a qualified certificate record, to a LINQ to SQL entity that also
 * serializes as a data contract. Each column setter raises a changing notification before it
 * writes and a changed notification after, which the data context can use to track edits. The row
 * holds a foreign key to a certificate state and a one-to-many set of users, and the setters and
 * set callbacks keep both sides of each link matched. A serializing flag, set and cleared by the
 * serialization callbacks, stops the user set from being read unless it was already loaded.
 */
namespace AutorizovanaKonverze.Database {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
	using System.Runtime.Serialization;
	
	
	[global::System.Data.Linq.Mapping.TableAttribute()]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class KvalifikovanyCertifikat : INotifyPropertyChanging, INotifyPropertyChanged {
		
		/// <summary>
		/// One shared instance with an empty property name, so changing listeners are not told
		/// which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _IdKvalifikovanyCertifikat;
		
		private int _IdStavCertifikatu;
		
		private string _Umisteni;
		
		private string _Heslo;
		
		private string _Otisk;
		
		private EntityRef<Enum_StavCertifikatu> _Enum_StavCertifikatu;
		
		private EntitySet<Uzivatel> _Uzivatel;

		private bool serializing;

		/// <summary>
		/// The database assigns this identity value, and AutoSync copies it back into the field
		/// after an insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="idKvalifikovanyCertifikat", Storage="_IdKvalifikovanyCertifikat", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		public int IdKvalifikovanyCertifikat {
			get {
				return this._IdKvalifikovanyCertifikat;
			}
			set {
				// Notifications fire only when the value really differs, so assigning the same
				// value leaves the entity unchanged.
				if ((this._IdKvalifikovanyCertifikat != value)) {
					this.SendPropertyChanging();
					this._IdKvalifikovanyCertifikat = value;
					this.SendPropertyChanged("IdKvalifikovanyCertifikat");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="idStavCertifikatu", Storage="_IdStavCertifikatu", DbType="Int NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		public int IdStavCertifikatu {
			get {
				return this._IdStavCertifikatu;
			}
			set {
				if ((this._IdStavCertifikatu != value)) {
					// Once the state entity is loaded or assigned, the raw key is locked and must
					// be changed through the Enum_StavCertifikatu property instead.
					if (this._Enum_StavCertifikatu.HasLoadedOrAssignedValue) {
						throw new ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._IdStavCertifikatu = value;
					this.SendPropertyChanged("IdStavCertifikatu");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="umisteni", Storage="_Umisteni", DbType="NVarChar(2048)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		public string Umisteni {
			get {
				return this._Umisteni;
			}
			set {
				if ((this._Umisteni != value)) {
					this.SendPropertyChanging();
					this._Umisteni = value;
					this.SendPropertyChanged("Umisteni");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="heslo", Storage="_Heslo", DbType="NVarChar(2048)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
		public string Heslo {
			get {
				return this._Heslo;
			}
			set {
				if ((this._Heslo != value)) {
					this.SendPropertyChanging();
					this._Heslo = value;
					this.SendPropertyChanged("Heslo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="otisk", Storage="_Otisk", DbType="NVarChar(2048)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
		public string Otisk {
			get {
				return this._Otisk;
			}
			set {
				if ((this._Otisk != value)) {
					this.SendPropertyChanging();
					this._Otisk = value;
					this.SendPropertyChanged("Otisk");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="KvalifikovanyCertifikat-Stav", Storage="_Enum_StavCertifikatu", ThisKey="IdStavCertifikatu", OtherKey="IdStavCertifikatu", IsForeignKey=true)]
		public Enum_StavCertifikatu Enum_StavCertifikatu {
			get {
				return this._Enum_StavCertifikatu.Entity;
			}
			set {
				Enum_StavCertifikatu previousValue = this._Enum_StavCertifikatu.Entity;
				// The second test lets a first assignment, even of null onto a still unloaded
				// reference, go through and mark the reference as assigned.
				if (((previousValue != value) 
							|| (this._Enum_StavCertifikatu.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					// The reference is cleared before removal from the old state's collection, so
					// a call back into this setter during removal finds the previous value already
					// null.
					if ((previousValue != null)) {
						this._Enum_StavCertifikatu.Entity = null;
						previousValue.KvalifikovanyCertifikat.Remove(this);
					}
					this._Enum_StavCertifikatu.Entity = value;
					if ((value != null)) {
						value.KvalifikovanyCertifikat.Add(this);
						// Keeps the foreign key column equal to the new state's key; clearing the
						// state resets it to 0.
						this._IdStavCertifikatu = value.IdStavCertifikatu;
					}
					else {
						this._IdStavCertifikatu = default(int);
					}
					this.SendPropertyChanged("Enum_StavCertifikatu");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Uzivatel-KvalifikovanyCertifikat", Storage="_Uzivatel", ThisKey="IdKvalifikovanyCertifikat", OtherKey="IdKvalifikovanyCertifikat", DeleteRule="NO ACTION")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6, EmitDefaultValue=false)]
		public EntitySet<Uzivatel> Uzivatel {
			get {
				// While serializing, an unloaded set is reported as null so it is not enumerated
				// and is omitted because EmitDefaultValue is false.
				if ((serializing && (this._Uzivatel.HasLoadedOrAssignedValues == false)))
					return null;
				return this._Uzivatel;
			}
			set {
				// Assign replaces the set's contents, and the attach and detach callbacks run for
				// the items involved.
				this._Uzivatel.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;

		public KvalifikovanyCertifikat() {
			this.Initialize();
		}

		protected virtual void SendPropertyChanging() {
			if ((this.PropertyChanging != null)) {
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName) {
			if ((this.PropertyChanged != null)) {
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Called by the set when a user is added, pointing that user back at this certificate.
		/// </summary>
		private void attach_Uzivatel(Uzivatel entity) {
			this.SendPropertyChanging();
			entity.KvalifikovanyCertifikat = this;
		}
		
		/// <summary>
		/// Called by the set when a user is removed, clearing that user's link to this certificate.
		/// </summary>
		private void detach_Uzivatel(Uzivatel entity) {
			this.SendPropertyChanging();
			entity.KvalifikovanyCertifikat = null;
		}

		private void Initialize() {
			this._Enum_StavCertifikatu = default(EntityRef<Enum_StavCertifikatu>);
			// The set is built with the attach and detach callbacks so that edits to the
			// collection update each user's reference.
			this._Uzivatel = new EntitySet<Uzivatel>(new Action<Uzivatel>(this.attach_Uzivatel), new Action<Uzivatel>(this.detach_Uzivatel));
		}

		[global::System.Runtime.Serialization.OnDeserializing()]
		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context) {
			// DataContractSerializer does not run constructors, so the entity reference and set
			// must be created here before members are filled.
			this.Initialize();
		}

		[global::System.Runtime.Serialization.OnSerializing()]
		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		public void OnSerializing(StreamingContext context) {
			// Stays true only between the serializing and serialized callbacks, the window in
			// which the Uzivatel getter can return null.
			serializing = true;
		}

		[global::System.Runtime.Serialization.OnSerialized()]
		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		public void OnSerialized(StreamingContext context) {
			serializing = false;
		}
	}
}
