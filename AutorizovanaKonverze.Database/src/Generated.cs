/*
 * Defines three LINQ to SQL entity classes, each mapped by TableAttribute to a table of its own
 * class name and marked as a data contract so DataContractSerializer can send it. Each scalar
 * setter compares the new value with the old one, raises PropertyChanging, stores the field and
 * raises PropertyChanged, which lets a DataContext's change tracker record the entity before it is
 * edited. Association setters keep both ends consistent: they detach this entity from the old
 * parent, attach it to the new one, and copy the parent's key into the foreign-key field.
 * Initialize sets up the EntityRef and EntitySet fields and is run again from OnDeserializing,
 * because deserialization does not run constructors. Uzivatel sets a serializing flag around
 * serialization so that an unloaded Konverze1 set is reported as null instead of being loaded.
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
    [DataContractAttribute()]
	public class Uzivatel : INotifyPropertyChanging, INotifyPropertyChanged {
		
		/// <summary>
		/// One shared instance with an empty property name serves every change notification, so no
		/// arguments object is allocated before each edit.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _Jmeno;
		
		private string _Login;
		
		/// <summary>
		/// Holds the key of the Enum_UzivatelskaRole row; the Enum_UzivatelskaRole setter
		/// overwrites it directly.
		/// </summary>
		private int _Role;
		
		private string _Heslo;
		
		private string _CzechpointLogin;
		
		private string _CzechpointHeslo;
		
		private bool _AutoLogin;
		
		/// <summary>
		/// Null means no qualified certificate is linked; the KvalifikovanyCertifikat setter keeps
		/// this in step with the referenced entity.
		/// </summary>
		private System.Nullable<int> _IdKvalifikovanyCertifikat;
		
		private System.Nullable<int> _IdKomercniCertifikat;
		
		private EntityRef<KomercniCertifikat> _KomercniCertifikat;
		
		private EntitySet<Konverze1> _Konverze1;
		
		private EntityRef<KvalifikovanyCertifikat> _KvalifikovanyCertifikat;
		
		private EntityRef<Enum_UzivatelskaRole> _Enum_UzivatelskaRole;
		
		/// <summary>
		/// True only between OnSerializing and OnSerialized; read by the Konverze1 getter.
		/// </summary>
		private bool serializing;

		public Uzivatel() {
			// Deserialization skips this constructor, which is why OnDeserializing calls
			// Initialize as well.
			this.Initialize();
		}
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="jmeno", Storage="_Jmeno", DbType="NVarChar(128) NOT NULL", CanBeNull=false)]
        [DataMemberAttribute(Order = 1)]
		public string Jmeno {
			get {
                return this._Jmeno;
            }
			set {
                // String != compares values, so assigning an equal string raises no events and
                // does not mark the entity as changed.
                if ((this._Jmeno != value)) {
                    this.SendPropertyChanging();
                    this._Jmeno = value;
                    this.SendPropertyChanged("Jmeno");
                }
            }
        }

        [DataMemberAttribute(Order = 2)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="login", Storage="_Login", DbType="NVarChar(128) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string Login {
			get {
				return this._Login;
			}
			set {
				if ((this._Login != value)) {
                    this.SendPropertyChanging();
                    this._Login = value;
                    this.SendPropertyChanged("Login");
                }
			}
		}
		
		[DataMemberAttribute(Order = 3)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="role", Storage="_Role", DbType="Int NOT NULL")]
		public int Role {
			get {
				return this._Role;
			}
			set {
				if ((this._Role != value)) {
                    this.SendPropertyChanging();
                    this._Role = value;
                    this.SendPropertyChanged("Role");
                }
			}
		}
		
		[DataMemberAttribute(Order = 4)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="heslo", Storage="_Heslo", DbType="NVarChar(2048)")]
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
		
		[DataMemberAttribute(Order = 5)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="czechpointLogin", Storage="_CzechpointLogin", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string CzechpointLogin {
			get {
				return this._CzechpointLogin;
			}
			set {
				if ((this._CzechpointLogin != value)) {
                    this.SendPropertyChanging();
                    this._CzechpointLogin = value;
                    this.SendPropertyChanged("CzechpointLogin");
                }
			}
		}
		
		[DataMemberAttribute(Order = 6)]
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="czechpointHeslo", Storage="_CzechpointHeslo", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string CzechpointHeslo {
			get {
				return this._CzechpointHeslo;
			}
			set {
				if ((this._CzechpointHeslo != value)) {
                    this.SendPropertyChanging();
                    this._CzechpointHeslo = value;
                    this.SendPropertyChanged("CzechpointHeslo");
                }
			}
		}
		
		[DataMemberAttribute(Order = 7)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="autoLogin", Storage="_AutoLogin", DbType="Bit NOT NULL")]
		public bool AutoLogin {
			get {
				return this._AutoLogin;
			}
			set {
				if ((this._AutoLogin != value)) {
                    this.SendPropertyChanging();
                    this._AutoLogin = value;
                    this.SendPropertyChanged("AutoLogin");
                }
			}
		}
		
		[DataMemberAttribute(Order = 8)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="idKvalifikovanyCertifikat", Storage="_IdKvalifikovanyCertifikat", DbType="Int")]
		public System.Nullable<int> IdKvalifikovanyCertifikat {
			get {
				return this._IdKvalifikovanyCertifikat;
			}
			set {
				if ((this._IdKvalifikovanyCertifikat != value)) {
					this.SendPropertyChanging();
					this._IdKvalifikovanyCertifikat = value;
					this.SendPropertyChanged("IdKvalifikovanyCertifikat");
				}
			}
		}
		
        [DataMemberAttribute(Order = 9)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="idKomercniCertifikat", Storage="_IdKomercniCertifikat", DbType="Int")]
		public System.Nullable<int> IdKomercniCertifikat {
			get {
				return this._IdKomercniCertifikat;
			}
			set {
				if ((this._IdKomercniCertifikat != value)) {
					this.SendPropertyChanging();
					this._IdKomercniCertifikat = value;
					this.SendPropertyChanged("IdKomercniCertifikat");
				}
			}
		}
		
        /// <summary>
        /// IsForeignKey means this table holds the key: IdKomercniCertifikat here points at
        /// IdKomercniCertifikat on the certificate.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Uzivatel-KomercniCertifikat", Storage="_KomercniCertifikat", ThisKey="IdKomercniCertifikat", OtherKey="IdKomercniCertifikat", IsForeignKey=true)]
		public KomercniCertifikat KomercniCertifikat {
			get {
				return this._KomercniCertifikat.Entity;
			}
			set {
				KomercniCertifikat previousValue = this._KomercniCertifikat.Entity;
				// The second test makes the first assignment go through even when the value equals
				// the current entity, so the reference is marked as assigned and the key is
				// written.
				if (((previousValue != value) 
							|| (this._KomercniCertifikat.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						// The reference is cleared before the old certificate's Uzivatel set is
						// changed, so anything that runs during that removal sees this user as no
						// longer pointing at the old certificate.
						this._KomercniCertifikat.Entity = null;
						previousValue.Uzivatel.Remove(this);
					}
					this._KomercniCertifikat.Entity = value;
					if ((value != null)) {
						value.Uzivatel.Add(this);
						// The key field is written directly, bypassing the IdKomercniCertifikat
						// setter. For example, a certificate with IdKomercniCertifikat 5 leaves
						// _IdKomercniCertifikat at 5 and raises only the KomercniCertifikat
						// notification.
						this._IdKomercniCertifikat = value.IdKomercniCertifikat;
					}
					else {
                        // Assigning null also clears the key, so the row is saved without a
                        // commercial certificate.
                        this._IdKomercniCertifikat = default(Nullable<int>);
                    }
					this.SendPropertyChanged("KomercniCertifikat");
				}
			}
		}
		
		/// <summary>
		/// With EmitDefaultValue false, a null set is left out of the serialized output entirely.
		/// </summary>
		[DataMemberAttribute(Order = 10, EmitDefaultValue = false)]
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Uzivatel-Konverze", Storage="_Konverze1", ThisKey="Login", OtherKey="Login", DeleteRule="NO ACTION")]
		public EntitySet<Konverze1> Konverze1 {
			get {
                // While serializing, a set that was never loaded or assigned returns null. This
                // keeps the serializer from loading every conversion of the user and, with
                // EmitDefaultValue false, omits the member.
                if (serializing && !this._Konverze1.HasLoadedOrAssignedValues)
                  return null;
				return this._Konverze1;
			}
			set {
				// Assign replaces the set's contents, and for each item added or removed it calls
				// attach_Konverze1 or detach_Konverze1.
				this._Konverze1.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Uzivatel-KvalifikovanyCertifikat", Storage="_KvalifikovanyCertifikat", ThisKey="IdKvalifikovanyCertifikat", OtherKey="IdKvalifikovanyCertifikat", IsForeignKey=true)]
		public KvalifikovanyCertifikat KvalifikovanyCertifikat {
			get {
				return this._KvalifikovanyCertifikat.Entity;
			}
			set {
				KvalifikovanyCertifikat previousValue = this._KvalifikovanyCertifikat.Entity;
				if (((previousValue != value) 
							|| (this._KvalifikovanyCertifikat.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						this._KvalifikovanyCertifikat.Entity = null;
						previousValue.Uzivatel.Remove(this);
					}
					this._KvalifikovanyCertifikat.Entity = value;
					if ((value != null)) {
						value.Uzivatel.Add(this);
						this._IdKvalifikovanyCertifikat = value.IdKvalifikovanyCertifikat;
					}
					else {
						this._IdKvalifikovanyCertifikat = default(Nullable<int>);
					}
					this.SendPropertyChanged("KvalifikovanyCertifikat");
				}
			}
		}
		
		/// <summary>
		/// Role is both the scalar column and the foreign key to IdUzivatelskaRole.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Uzivatel-Role", Storage="_Enum_UzivatelskaRole", ThisKey="Role", OtherKey="IdUzivatelskaRole", IsForeignKey=true)]
		public Enum_UzivatelskaRole Enum_UzivatelskaRole {
			get {
				return this._Enum_UzivatelskaRole.Entity;
			}
			set {
				Enum_UzivatelskaRole previousValue = this._Enum_UzivatelskaRole.Entity;
				if (((previousValue != value) 
							|| (this._Enum_UzivatelskaRole.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						this._Enum_UzivatelskaRole.Entity = null;
						previousValue.Uzivatel.Remove(this);
					}
					this._Enum_UzivatelskaRole.Entity = value;
					if ((value != null)) {
						value.Uzivatel.Add(this);
						// A role entity with IdUzivatelskaRole 2 sets _Role to 2 without going
						// through the Role setter.
						this._Role = value.IdUzivatelskaRole;
					}
					else {
						// Assigning null leaves Role at 0, because an int column cannot hold null.
						this._Role = default(int);
					}
					this.SendPropertyChanged("Enum_UzivatelskaRole");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Called before a field changes, so listeners such as the change tracker can snapshot the
		/// old state.
		/// </summary>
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
		/// Runs when a conversion is added to Konverze1; pointing its LoginUzivatel back at this
		/// user keeps both sides of the association in agreement.
		/// </summary>
		private void attach_Konverze1(Konverze1 entity) {
			this.SendPropertyChanging();
			entity.LoginUzivatel = this;
		}
		
		/// <summary>
		/// Runs when a conversion is removed from Konverze1; clearing its LoginUzivatel means it no
		/// longer refers to this user.
		/// </summary>
		private void detach_Konverze1(Konverze1 entity) {
			this.SendPropertyChanging();
			entity.LoginUzivatel = null;
		}

		private void Initialize() {
			// A default EntityRef has no value and no loader until one is assigned or the context
			// attaches a source.
			this._KomercniCertifikat = default(EntityRef<KomercniCertifikat>);
			// The set is created with the attach and detach callbacks, so adding or removing
			// conversions also updates their back-references.
			this._Konverze1 = new EntitySet<Konverze1>(new Action<Konverze1>(this.attach_Konverze1), new Action<Konverze1>(this.detach_Konverze1));
			this._KvalifikovanyCertifikat = default(EntityRef<KvalifikovanyCertifikat>);
			this._Enum_UzivatelskaRole = default(EntityRef<Enum_UzivatelskaRole>);
		}

        [System.Runtime.Serialization.OnDeserializing]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public void OnDeserializing(System.Runtime.Serialization.StreamingContext context) {
            // Rebuilds the EntityRef and EntitySet fields before members are read in, since the
            // constructor has not run.
            Initialize();
        }

        [System.Runtime.Serialization.OnSerializing]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public void OnSerializing(System.Runtime.Serialization.StreamingContext context) {
            // Switches the Konverze1 getter into its no-load mode for the duration of
            // serialization.
            this.serializing = true;
        }

        [System.Runtime.Serialization.OnSerialized]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public void OnSerialized(System.Runtime.Serialization.StreamingContext context) {
            // Restores normal getter behaviour, so later reads of Konverze1 return the set again.
            this.serializing = false;
        }
    }
	
	/// <summary>
	/// A standalone entity with an integer key and a short text value, with no associations.
	/// </summary>
	[DataContractAttribute()]
    [global::System.Data.Linq.Mapping.TableAttribute()]
	public class Verze : INotifyPropertyChanging, INotifyPropertyChanged {
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _IdVerze;
		
		private string _Verze1;
		
		public Verze() {
			this.Initialize();
		}
		
		/// <summary>
		/// The key has no IsDbGenerated flag, so the caller must supply IdVerze before insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="idVerze", Storage="_IdVerze", DbType="Int NOT NULL", IsPrimaryKey=true)]
		[DataMemberAttribute(Order = 1)]
		public int IdVerze {
			get {
				return this._IdVerze;
			}
			set {
				if ((this._IdVerze != value)) {
					this.SendPropertyChanging();
					this._IdVerze = value;
					this.SendPropertyChanged("IdVerze");
				}
			}
		}
		
		[DataMemberAttribute(Order = 2)]
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="verze", Storage="_Verze1", DbType="NVarChar(20) NOT NULL", CanBeNull=false)]
		public string Verze1 {
			get {
				return this._Verze1;
			}
			set {
				if ((this._Verze1 != value)) {
					this.SendPropertyChanging();
					this._Verze1 = value;
					this.SendPropertyChanged("Verze1");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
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
		/// Empty because Verze has no association fields; OnDeserializing still calls it, like the
		/// other entities do.
		/// </summary>
		private void Initialize() {
		}

        [System.Runtime.Serialization.OnDeserializing]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public void OnDeserializing(System.Runtime.Serialization.StreamingContext context) {
            Initialize();
        }
    }
	
	/// <summary>
	/// Holds the result of one conversion, with a one-to-one link: its primary key IdKonverze is
	/// also the foreign key to Konverze1.
	/// </summary>
	[DataContractAttribute()]
    [global::System.Data.Linq.Mapping.TableAttribute()]
	public class VysledekKonverze : INotifyPropertyChanging, INotifyPropertyChanged {
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _GUID;
		
		private string _Dolozka;
		
		private string _Dolozka_HTML;
		
		private string _Evidence;
		
		private int _IdKonverze;
		
		private EntityRef<Konverze1> _Konverze1;

		public VysledekKonverze() {
			this.Initialize();
		}
		
		/// <summary>
		/// With no Name given, the column name defaults to the property name GUID.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GUID", DbType="NVarChar(64) NOT NULL", CanBeNull=false)]
		[DataMemberAttribute(Order = 1)]
		public string GUID {
			get {
				return this._GUID;
			}
			set {
				if ((this._GUID != value)) {
					this.SendPropertyChanging();
					this._GUID = value;
					this.SendPropertyChanged("GUID");
				}
			}
		}
		
		[DataMemberAttribute(Order = 2)]
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="dolozka", Storage="_Dolozka", DbType="NText NOT NULL", CanBeNull=false, UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never)]
		public string Dolozka {
			get {
				return this._Dolozka;
			}
			set {
				if ((this._Dolozka != value)) {
					this.SendPropertyChanging();
					this._Dolozka = value;
					this.SendPropertyChanged("Dolozka");
				}
			}
		}
		
		[DataMemberAttribute(Order = 3)]
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="dolozka-HTML", Storage="_Dolozka_HTML", DbType="NText NOT NULL", CanBeNull=false, UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never)]
		public string Dolozka_HTML {
			get {
				return this._Dolozka_HTML;
			}
			set {
				if ((this._Dolozka_HTML != value)) {
					this.SendPropertyChanging();
					this._Dolozka_HTML = value;
					this.SendPropertyChanged("Dolozka_HTML");
				}
			}
		}
		
		[DataMemberAttribute(Order = 4)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="evidence", Storage="_Evidence", DbType="NText NOT NULL", CanBeNull=false, UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never)]
		public string Evidence {
			get {
				return this._Evidence;
			}
			set {
				if ((this._Evidence != value)) {
					this.SendPropertyChanging();
					this._Evidence = value;
					this.SendPropertyChanged("Evidence");
				}
			}
		}
		
		[DataMemberAttribute(Order = 5)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="idKonverze", Storage="_IdKonverze", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int IdKonverze {
			get {
				return this._IdKonverze;
			}
			set {
				if ((this._IdKonverze != value)) {
					this.SendPropertyChanging();
					this._IdKonverze = value;
					this.SendPropertyChanged("IdKonverze");
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Konverze-VysledekKonverze", Storage="_Konverze1", ThisKey="IdKonverze", OtherKey="IdKonverze", IsForeignKey=true)]
		public Konverze1 Konverze1 {
			get {
				return this._Konverze1.Entity;
			}
			set {
				Konverze1 previousValue = this._Konverze1.Entity;
				if (((previousValue != value) 
							|| (this._Konverze1.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						this._Konverze1.Entity = null;
						// The old conversion is cleared through its single VysledekKonverze
						// reference rather than through a collection, because the link is
						// one-to-one.
						previousValue.VysledekKonverze = null;
					}
					this._Konverze1.Entity = value;
					if ((value != null)) {
						// The new conversion gets this result as its counterpart, and its
						// IdKonverze becomes this row's key.
						value.VysledekKonverze = this;
						this._IdKonverze = value.IdKonverze;
					}
					else {
						// Assigning null resets the key to 0.
						this._IdKonverze = default(int);
					}
					this.SendPropertyChanged("Konverze1");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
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
		
		private void Initialize() {
			// Starts with an empty reference until a conversion is assigned or loaded.
			this._Konverze1 = default(EntityRef<Konverze1>);
		}

        [System.Runtime.Serialization.OnDeserializing]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public void OnDeserializing(System.Runtime.Serialization.StreamingContext context) {
            // Restores the EntityRef before deserialized members are written, since the
            // constructor is skipped.
            Initialize();
        }
    }
}
#pragma warning restore 1591
