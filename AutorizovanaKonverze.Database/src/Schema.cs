/*
 * Maps the Konverze database for LINQ to SQL. DB is a DataContext whose properties expose the
 * mapped tables, and four lookup entities map the enum_ tables, each with an integer key, a text
 * label and one or two child collections. Every entity raises PropertyChanging before and
 * PropertyChanged after a real change so the context's change tracker can record it, and its
 * EntitySet callbacks keep each child's back-reference in step with the collection. For
 * data-contract serialization, a flag set and cleared by the serialization callbacks makes
 * unloaded collections read as null, and OnDeserializing rebuilds the EntitySets that the
 * constructor would normally create.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.ComponentModel;
using System;
using System.Runtime.Serialization;

namespace AutorizovanaKonverze.Database
{
	/// <summary>
	/// Typed context over the mapped tables. Its mapping is read from the Table, Column and
	/// Association attributes on the entity classes below.
	/// </summary>
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="Konverze")]
	public class DB : DataContext
	{
		/// <summary>
		/// Static, so every context built through the first two constructors shares one attribute
		/// mapping source instead of reading the attribute metadata again for each new context.
		/// </summary>
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
		/// <summary>
		/// The string is handed unchanged to DataContext, which accepts either a connection string
		/// or a database file path.
		/// </summary>
		public DB(string connection) : 
				base(connection, mappingSource)
		{
		}
		
		/// <summary>
		/// Uses a connection the caller already owns, for example to share one open connection or
		/// transaction with other data access code.
		/// </summary>
		public DB(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
		}
		
		/// <summary>
		/// The parameter hides the static field, so this context uses the caller's mapping source,
		/// such as an XML mapping, instead of the shared attribute one.
		/// </summary>
		public DB(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		public DB(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}

		/// <summary>
		/// Each table property calls GetTable on every read and returns a query root. Nothing runs
		/// against the database until the returned table is enumerated or changes are submitted.
		/// </summary>
		public System.Data.Linq.Table<Enum_StavCertifikatu> Enum_StavCertifikatu
		{
			get
			{
				return this.GetTable<Enum_StavCertifikatu>();
			}
		}
		
		public System.Data.Linq.Table<Enum_TypKonverze> Enum_TypKonverze
		{
			get
			{
				return this.GetTable<Enum_TypKonverze>();
			}
		}
		
		public System.Data.Linq.Table<Enum_TypPoplatku> Enum_TypPoplatku
		{
			get
			{
				return this.GetTable<Enum_TypPoplatku>();
			}
		}
		
		public System.Data.Linq.Table<Enum_UzivatelskaRole> Enum_UzivatelskaRole
		{
			get
			{
				return this.GetTable<Enum_UzivatelskaRole>();
			}
		}
		
		public System.Data.Linq.Table<GlobalniNastaveni> GlobalniNastaveni
		{
			get
			{
				return this.GetTable<GlobalniNastaveni>();
			}
		}
		
		public System.Data.Linq.Table<KomercniCertifikat> KomercniCertifikat
		{
			get
			{
				return this.GetTable<KomercniCertifikat>();
			}
		}
		
		public System.Data.Linq.Table<Konverze1> Konverze1
		{
			get
			{
				return this.GetTable<Konverze1>();
			}
		}
		
		public System.Data.Linq.Table<KvalifikovanyCertifikat> KvalifikovanyCertifikat
		{
			get
			{
				return this.GetTable<KvalifikovanyCertifikat>();
			}
		}
		
		public System.Data.Linq.Table<Uzivatel> Uzivatel
		{
			get
			{
				return this.GetTable<Uzivatel>();
			}
		}
		
		public System.Data.Linq.Table<Verze> Verze
		{
			get
			{
				return this.GetTable<Verze>();
			}
		}
		
		public System.Data.Linq.Table<VysledekKonverze> VysledekKonverze
		{
			get
			{
				return this.GetTable<VysledekKonverze>();
			}
		}
		
		public System.Data.Linq.Table<Zadatel> Zadatel
		{
			get
			{
				return this.GetTable<Zadatel>();
			}
		}
	}
	
	/// <summary>
	/// Lookup of certificate states. Both certificate tables point at a row here through
	/// IdStavCertifikatu.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="enum_StavCertifikatu")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class Enum_StavCertifikatu : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared argument object with an empty property name, reused for every
		/// PropertyChanging event so that no property change allocates one.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _IdStavCertifikatu;
		
		private string _Stav;
		
		private EntitySet<KomercniCertifikat> _KomercniCertifikat;
		
		private EntitySet<KvalifikovanyCertifikat> _KvalifikovanyCertifikat;

		/// <summary>
		/// True only between OnSerializing and OnSerialized. It makes the collection getters return
		/// null for sets that were never loaded or assigned.
		/// </summary>
		private bool serializing;
		
		/// <summary>
		/// The constructor and OnDeserializing both go through Initialize, so the collections exist
		/// however the object is created.
		/// </summary>
		public Enum_StavCertifikatu()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// Primary key without IsDbGenerated, so the database does not supply it. The caller must
		/// set the id before the row is inserted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="idStavCertifikatu", Storage="_IdStavCertifikatu", DbType="Int NOT NULL", IsPrimaryKey=true)]
        [DataMember(Order=1)]
		public int IdStavCertifikatu
		{
			get
			{
				return this._IdStavCertifikatu;
			}
			set
			{
				// Events fire only on a real change, in this order: Changing before the write, so
				// the tracker can snapshot the old state, and Changed after it. Setting the same
				// value again raises nothing and does not mark the entity as modified.
				if ((this._IdStavCertifikatu != value))
				{
					this.SendPropertyChanging();
					this._IdStavCertifikatu = value;
					this.SendPropertyChanged("IdStavCertifikatu");
				}
			}
		}

		/// <summary>
		/// Mapped as NVarChar(64) NOT NULL. The setter itself checks neither the length nor null;
		/// those limits are left to the database when changes are submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="stav", Storage="_Stav", DbType="NVarChar(64) NOT NULL", CanBeNull=false)]
        [DataMember(Order=2)]
        public string Stav
		{
			get
			{
				return this._Stav;
			}
			set
			{
				// String != compares by value, so assigning an equal string held in a different
				// instance raises no events.
				if ((this._Stav != value))
				{
					this.SendPropertyChanging();
					this._Stav = value;
					this.SendPropertyChanged("Stav");
				}
			}
		}
		
		/// <summary>
		/// One-to-many link to the commercial certificates whose IdStavCertifikatu equals this
		/// row's key. The NO ACTION delete rule means deleting a state does not remove its
		/// certificates.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="KomercniCertifikat-Stav", Storage="_KomercniCertifikat", ThisKey="IdStavCertifikatu", OtherKey="IdStavCertifikatu", DeleteRule="NO ACTION")]
        [DataMember(Order=3, EmitDefaultValue=false)]
		public EntitySet<KomercniCertifikat> KomercniCertifikat
		{
			get
			{
				// While serializing, an unloaded set returns null. EmitDefaultValue=false then
				// leaves the member out, and reading the set here does not start a deferred load
				// from the database.
				if ((this.serializing 
							&& (this._KomercniCertifikat.HasLoadedOrAssignedValues == false)))
				{
					return null;
				}
				return this._KomercniCertifikat;
			}
			set
			{
				// Assign replaces the contents of the existing set rather than the set object.
				// Items it adds or removes go through attach_KomercniCertifikat or
				// detach_KomercniCertifikat.
				this._KomercniCertifikat.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="KvalifikovanyCertifikat-Stav", Storage="_KvalifikovanyCertifikat", ThisKey="IdStavCertifikatu", OtherKey="IdStavCertifikatu", DeleteRule="NO ACTION")]
        [DataMember(Order=4, EmitDefaultValue=false)]
		public EntitySet<KvalifikovanyCertifikat> KvalifikovanyCertifikat
		{
			get
			{
				if ((this.serializing 
							&& (this._KvalifikovanyCertifikat.HasLoadedOrAssignedValues == false)))
				{
					return null;
				}
				return this._KvalifikovanyCertifikat;
			}
			set
			{
				this._KvalifikovanyCertifikat.Assign(value);
			}
		}
				
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Virtual, so a derived entity can change how change notifications are raised. Each
		/// property setter and each attach and detach callback depends on these two methods.
		/// </summary>
		protected virtual void SendPropertyChanging() 
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Called by the EntitySet when an item is added. It announces the change on this entity
		/// first, then points the child's reference back here so that both sides of the link agree.
		/// </summary>
		private void attach_KomercniCertifikat(KomercniCertifikat entity)
		{
			this.SendPropertyChanging();
			entity.Enum_StavCertifikatu = this;
		}
		
		/// <summary>
		/// Called by the EntitySet when an item is removed. It clears the child's reference so the
		/// child no longer names this state.
		/// </summary>
		private void detach_KomercniCertifikat(KomercniCertifikat entity)
		{
			this.SendPropertyChanging();
			entity.Enum_StavCertifikatu = null;
		}
		
		/// <summary>
		/// Same pattern for qualified certificates. Adding a certificate to the set makes this row
		/// its state.
		/// </summary>
		private void attach_KvalifikovanyCertifikat(KvalifikovanyCertifikat entity)
		{
			this.SendPropertyChanging();
			entity.Enum_StavCertifikatu = this;
		}
		
		private void detach_KvalifikovanyCertifikat(KvalifikovanyCertifikat entity)
		{
			this.SendPropertyChanging();
			entity.Enum_StavCertifikatu = null;
		}
		/// <summary>
		/// Builds both sets with their attach and detach callbacks. It must run before any
		/// collection getter or setter, because both use the fields directly.
		/// </summary>
		private void Initialize()
		{
			_KomercniCertifikat = new EntitySet<KomercniCertifikat>(new Action<KomercniCertifikat>(this.attach_KomercniCertifikat), new Action<KomercniCertifikat>(this.detach_KomercniCertifikat));
			_KvalifikovanyCertifikat = new EntitySet<KvalifikovanyCertifikat>(new Action<KvalifikovanyCertifikat>(this.attach_KvalifikovanyCertifikat), new Action<KvalifikovanyCertifikat>(this.detach_KvalifikovanyCertifikat));
		}
        /// <summary>
        /// The data-contract serializer does not run constructors, so without this the sets would
        /// be null and a deserialized collection setter would fail on Assign.
        /// </summary>
        [global::System.Runtime.Serialization.OnDeserializingAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public void OnDeserializing(StreamingContext context)
        {
            this.Initialize();
        }
        /// <summary>
        /// Raised before this object is written. From here on, unloaded collections read as null.
        /// </summary>
        [global::System.Runtime.Serialization.OnSerializingAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public void OnSerializing(StreamingContext context)
        {
            this.serializing = true;
        }
        /// <summary>
        /// Raised after writing, so normal reads load and return the real sets again.
        /// </summary>
        [global::System.Runtime.Serialization.OnSerializedAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public void OnSerialized(StreamingContext context)
        {
            this.serializing = false;
        }
	}
	
	/// <summary>
	/// Lookup of conversion types, linked to conversion rows through IdTypKonverze. It holds one
	/// child collection and otherwise follows the same notification and serialization pattern as
	/// the certificate-state lookup.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="enum_TypKonverze")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class Enum_TypKonverze : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _IdTypKonverze;
		
		private string _Typ;
		
		private EntitySet<Konverze1> _Konverze1;

		private bool serializing;
		
		public Enum_TypKonverze()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// Also a primary key that the caller must set, because the database does not generate it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="idTypKonverze", Storage="_IdTypKonverze", DbType="Int NOT NULL", IsPrimaryKey=true)]
        [DataMember(Order=1)]
        public int IdTypKonverze
		{
			get
			{
				return this._IdTypKonverze;
			}
			set
			{
				if ((this._IdTypKonverze != value))
				{
					this.SendPropertyChanging();
					this._IdTypKonverze = value;
					this.SendPropertyChanged("IdTypKonverze");
				}
			}
		}
		
		/// <summary>
		/// Mapped as NVarChar(128) NOT NULL. The setter does not check the length.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="typ", Storage="_Typ", DbType="NVarChar(128) NOT NULL", CanBeNull=false)]
        [DataMember(Order = 2)]
		public string Typ
		{
			get
			{
				return this._Typ;
			}
			set
			{
				if ((this._Typ != value))
				{
					this.SendPropertyChanging();
					this._Typ = value;
					this.SendPropertyChanged("Typ");
				}
			}
		}
		
		/// <summary>
		/// Conversions whose IdTypKonverze matches this key. The NO ACTION delete rule leaves the
		/// conversion rows in place when a type is deleted.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Konverze-TypKonverze", Storage="_Konverze1", ThisKey="IdTypKonverze", OtherKey="IdTypKonverze", DeleteRule="NO ACTION")]
        [DataMember(Order = 3, EmitDefaultValue = false)]
        public EntitySet<Konverze1> Konverze1
		{
			get
			{
				// Returning null while serializing lets EmitDefaultValue=false omit the
				// conversions instead of loading them.
				if ((this.serializing 
							&& (this._Konverze1.HasLoadedOrAssignedValues == false)))
				{
					return null;
				}
				return this._Konverze1;
			}
			set
			{
				this._Konverze1.Assign(value);
			}
		}
				
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging() 
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// On add, the change is announced on this entity, then the conversion's type reference is
		/// pointed at this row.
		/// </summary>
		private void attach_Konverze1(Konverze1 entity)
		{
			this.SendPropertyChanging();
			entity.Enum_TypKonverze = this;
		}
		
		/// <summary>
		/// On remove, the conversion's type reference is cleared.
		/// </summary>
		private void detach_Konverze1(Konverze1 entity)
		{
			this.SendPropertyChanging();
			entity.Enum_TypKonverze = null;
		}
		private void Initialize()
		{
			_Konverze1 = new EntitySet<Konverze1>(new Action<Konverze1>(this.attach_Konverze1), new Action<Konverze1>(this.detach_Konverze1));
		}
        /// <summary>
        /// Recreates the conversion set for a deserialized object, because no constructor runs in
        /// that case.
        /// </summary>
        [global::System.Runtime.Serialization.OnDeserializingAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public void OnDeserializing(StreamingContext context)
        {
            this.Initialize();
        }
        [global::System.Runtime.Serialization.OnSerializingAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public void OnSerializing(StreamingContext context)
        {
            this.serializing = true;
        }
        [global::System.Runtime.Serialization.OnSerializedAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public void OnSerialized(StreamingContext context)
        {
            this.serializing = false;
        }
	}
	
	/// <summary>
	/// Lookup of fee types, linked to conversion rows through IdTypPoplatku. A conversion therefore
	/// refers to both this lookup and the conversion-type lookup.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="enum_TypPoplatku")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class Enum_TypPoplatku : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _IdTypPoplatku;
		
		/// <summary>
		/// Backing field for the fee description, mapped as NVarChar(256) NOT NULL, the widest
		/// label among these lookups.
		/// </summary>
		private string _Poplatek;
		
		private EntitySet<Konverze1> _Konverze1;

		private bool serializing;
		
		public Enum_TypPoplatku()
		{
			this.Initialize();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="idTypPoplatku", Storage="_IdTypPoplatku", DbType="Int NOT NULL", IsPrimaryKey=true)]
        [DataMember(Order = 1)]
		public int IdTypPoplatku
		{
			get
			{
				return this._IdTypPoplatku;
			}
			set
			{
				if ((this._IdTypPoplatku != value))
				{
					this.SendPropertyChanging();
					this._IdTypPoplatku = value;
					this.SendPropertyChanged("IdTypPoplatku");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="poplatek", Storage="_Poplatek", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
        [DataMember(Order = 2)]
        public string Poplatek
		{
			get
			{
				return this._Poplatek;
			}
			set
			{
				if ((this._Poplatek != value))
				{
					this.SendPropertyChanging();
					this._Poplatek = value;
					this.SendPropertyChanged("Poplatek");
				}
			}
		}
		
		/// <summary>
		/// Conversions whose IdTypPoplatku equals this key. The NO ACTION delete rule leaves them
		/// in place when a fee type is deleted.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Konverze-TypPoplatku", Storage="_Konverze1", ThisKey="IdTypPoplatku", OtherKey="IdTypPoplatku", DeleteRule="NO ACTION")]
        [DataMember(Order = 3, EmitDefaultValue = false)]
		public EntitySet<Konverze1> Konverze1
		{
			get
			{
				// The same serialization guard as the other lookups: an unloaded set reads as null
				// and is left out.
				if ((this.serializing 
							&& (this._Konverze1.HasLoadedOrAssignedValues == false)))
				{
					return null;
				}
				return this._Konverze1;
			}
			set
			{
				this._Konverze1.Assign(value);
			}
		}
				
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging() 
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Keeps the conversion's fee-type reference pointing at this row when the conversion is
		/// added to the set.
		/// </summary>
		private void attach_Konverze1(Konverze1 entity)
		{
			this.SendPropertyChanging();
			entity.Enum_TypPoplatku = this;
		}
		
		/// <summary>
		/// Clears the conversion's fee-type reference when it is removed from the set.
		/// </summary>
		private void detach_Konverze1(Konverze1 entity)
		{
			this.SendPropertyChanging();
			entity.Enum_TypPoplatku = null;
		}
		private void Initialize()
		{
			_Konverze1 = new EntitySet<Konverze1>(new Action<Konverze1>(this.attach_Konverze1), new Action<Konverze1>(this.detach_Konverze1));
		}
        /// <summary>
        /// Without this, a deserialized fee type would have a null conversion set.
        /// </summary>
        [global::System.Runtime.Serialization.OnDeserializingAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public void OnDeserializing(StreamingContext context)
        {
            this.Initialize();
        }
        [global::System.Runtime.Serialization.OnSerializingAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public void OnSerializing(StreamingContext context)
        {
            this.serializing = true;
        }
        [global::System.Runtime.Serialization.OnSerializedAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public void OnSerialized(StreamingContext context)
        {
            this.serializing = false;
        }
	}
	
	/// <summary>
	/// Lookup of user roles. Users point at a row here through the association below.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="enum_UzivatelskaRole")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class Enum_UzivatelskaRole : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _IdUzivatelskaRole;
		
		private string _Role;
		
		private EntitySet<Uzivatel> _Uzivatel;

		private bool serializing;
		
		public Enum_UzivatelskaRole()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// Role key. Like the other lookups it is not database-generated.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="idUzivatelskaRole", Storage="_IdUzivatelskaRole", DbType="Int NOT NULL", IsPrimaryKey=true)]
        [DataMember(Order = 1)]
        public int IdUzivatelskaRole
		{
			get
			{
				return this._IdUzivatelskaRole;
			}
			set
			{
				if ((this._IdUzivatelskaRole != value))
				{
					this.SendPropertyChanging();
					this._IdUzivatelskaRole = value;
					this.SendPropertyChanged("IdUzivatelskaRole");
				}
			}
		}
		
		/// <summary>
		/// Mapped as NVarChar(64) NOT NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="role", Storage="_Role", DbType="NVarChar(64) NOT NULL", CanBeNull=false)]
        [DataMember(Order = 2)]
        public string Role
		{
			get
			{
				return this._Role;
			}
			set
			{
				if ((this._Role != value))
				{
					this.SendPropertyChanging();
					this._Role = value;
					this.SendPropertyChanged("Role");
				}
			}
		}
		
		/// <summary>
		/// Users whose Role member equals this row's IdUzivatelskaRole. On the user side the key is
		/// Role rather than an id-named column.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Uzivatel-Role", Storage="_Uzivatel", ThisKey="IdUzivatelskaRole", OtherKey="Role", DeleteRule="NO ACTION")]
        [DataMember(Order = 3, EmitDefaultValue = false)]
		public EntitySet<Uzivatel> Uzivatel
		{
			get
			{
				// While serializing, users that were never loaded are reported as null so they are
				// omitted, not fetched.
				if ((this.serializing 
							&& (this._Uzivatel.HasLoadedOrAssignedValues == false)))
				{
					return null;
				}
				return this._Uzivatel;
			}
			set
			{
				// Replacing the user set runs attach_Uzivatel and detach_Uzivatel for the users
				// that are added and removed.
				this._Uzivatel.Assign(value);
			}
		}
				
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging() 
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Points the added user's Enum_UzivatelskaRole reference at this role after announcing the
		/// change on this entity.
		/// </summary>
		private void attach_Uzivatel(Uzivatel entity)
		{
			this.SendPropertyChanging();
			entity.Enum_UzivatelskaRole = this;
		}
		
		/// <summary>
		/// Clears the removed user's Enum_UzivatelskaRole reference.
		/// </summary>
		private void detach_Uzivatel(Uzivatel entity)
		{
			this.SendPropertyChanging();
			entity.Enum_UzivatelskaRole = null;
		}
		/// <summary>
		/// Creates the user set with its callbacks. The constructor and OnDeserializing both call
		/// this.
		/// </summary>
		private void Initialize()
		{
			_Uzivatel = new EntitySet<Uzivatel>(new Action<Uzivatel>(this.attach_Uzivatel), new Action<Uzivatel>(this.detach_Uzivatel));
		}
        [global::System.Runtime.Serialization.OnDeserializingAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public void OnDeserializing(StreamingContext context)
        {
            this.Initialize();
        }
        [global::System.Runtime.Serialization.OnSerializingAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public void OnSerializing(StreamingContext context)
        {
            // From this point until OnSerialized, unloaded user sets read as null.
            this.serializing = true;
        }
        [global::System.Runtime.Serialization.OnSerializedAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public void OnSerialized(StreamingContext context)
        {
            this.serializing = false;
        }
	}
}
