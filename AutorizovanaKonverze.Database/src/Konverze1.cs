/*
 * Maps one row of table Konverze for LINQ to SQL and DataContract serialization: scalar columns
 * plus four foreign keys, each paired with an EntityRef. Each foreign-key reference setter moves
 * this row between the old and the new parent's Konverze1 collections and copies the parent's key
 * into the backing field. VysledekKonverze is the one-to-one link whose key lives on the other
 * side. Only scalar columns carry DataMember, so serializing a conversion writes no related rows.
 * Initialize must run both from the constructor and before deserialization to give every EntityRef
 * its empty state.
 */
namespace AutorizovanaKonverze.Database {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;
	using System.Runtime.Serialization;
	
	/// <summary>
	/// One authorized conversion (EL or LE) in table Konverze. The class is named Konverze1 so it
	/// does not clash with AutorizovanaKonverze.Service.Konverze. Uzivatel is the user's name as
	/// written at the time of the conversion; the user row itself is LoginUzivatel.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="Konverze")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class Konverze1 : INotifyPropertyChanging, INotifyPropertyChanged {
		
		/// <summary>
		/// Shared by all instances; the changing event carries no property name.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _IdKonverze;
		
		private int _PoradoveCislo;
		
		private string _OrganizacniJednotka;
		
		private DateTime _DatumKonverze;
		
		private string _VstupniDokument;
		
		/// <summary>
		/// Nullable to match the DateTime column without NOT NULL; the setter compares lifted
		/// values, so assigning null over null fires no events.
		/// </summary>
		private System.Nullable<DateTime> _DatumVstupnihoDokumentu;
		
		/// <summary>
		/// Join key to the user row's Login; LoginUzivatel's setter keeps it in step with the
		/// assigned user.
		/// </summary>
		private string _Login;
		
		private string _Uzivatel;
		
		private string _Poznamka;
		
		private int _IdTypKonverze;
		
		private int _IdTypPoplatku;
		
		private double _Poplatek;
		
		/// <summary>
		/// Null when the conversion has no Zadatel row; the Zadatel setter writes null when the
		/// reference is cleared.
		/// </summary>
		private System.Nullable<int> _IdZadatel;
		
		/// <summary>
		/// The user is matched by its Login string, not by a numeric id.
		/// </summary>
		private EntityRef<Uzivatel> _LoginUzivatel;
		
		private EntityRef<Enum_TypKonverze> _Enum_TypKonverze;
		
		private EntityRef<Enum_TypPoplatku> _Enum_TypPoplatku;
		
		private EntityRef<Zadatel> _Zadatel;
		
		private EntityRef<VysledekKonverze> _VysledekKonverze;
		
		/// <summary>
		/// Initialize is a separate method so OnDeserializing can run the same setup, because
		/// deserialization skips this constructor.
		/// </summary>
		public Konverze1() {
			this.Initialize();
		}
		
		/// <summary>
		/// IsDbGenerated with AutoSync.OnInsert: a new row holds 0 here until SubmitChanges inserts
		/// it and reads the identity back; VysledekKonverze is joined on this value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="idKonverze", Storage="_IdKonverze", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="poradoveCislo", Storage="_PoradoveCislo", DbType="Int NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		public int PoradoveCislo {
			get {
				return this._PoradoveCislo;
			}
			set {
				if ((this._PoradoveCislo != value)) {
					this.SendPropertyChanging();
					this._PoradoveCislo = value;
					this.SendPropertyChanged("PoradoveCislo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="organizacniJednotka", Storage="_OrganizacniJednotka", DbType="NVarChar(256)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		public string OrganizacniJednotka {
			get {
				return this._OrganizacniJednotka;
			}
			set {
				if ((this._OrganizacniJednotka != value)) {
					this.SendPropertyChanging();
					this._OrganizacniJednotka = value;
					this.SendPropertyChanged("OrganizacniJednotka");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="datumKonverze", Storage="_DatumKonverze", DbType="DateTime NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
		public DateTime DatumKonverze {
			get {
				return this._DatumKonverze;
			}
			set {
				if ((this._DatumKonverze != value)) {
					this.SendPropertyChanging();
					this._DatumKonverze = value;
					this.SendPropertyChanged("DatumKonverze");
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false and NOT NULL make the input document required; a null is rejected by the
		/// column when the row is submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="vstupniDokument", Storage="_VstupniDokument", DbType="NVarChar(2000) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
		public string VstupniDokument {
			get {
				return this._VstupniDokument;
			}
			set {
				if ((this._VstupniDokument != value)) {
					this.SendPropertyChanging();
					this._VstupniDokument = value;
					this.SendPropertyChanged("VstupniDokument");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="datumVstupnihoDokumentu", Storage="_DatumVstupnihoDokumentu", DbType="DateTime")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
		public System.Nullable<DateTime> DatumVstupnihoDokumentu {
			get {
				return this._DatumVstupnihoDokumentu;
			}
			set {
				if ((this._DatumVstupnihoDokumentu != value)) {
					this.SendPropertyChanging();
					this._DatumVstupnihoDokumentu = value;
					this.SendPropertyChanged("DatumVstupnihoDokumentu");
				}
			}
		}
		
		/// <summary>
		/// Also the join key for LoginUzivatel; NOT NULL means every conversion must name a user
		/// login.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="login", Storage="_Login", DbType="NVarChar(128) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="uzivatel", Storage="_Uzivatel", DbType="NVarChar(128)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8)]
		public string Uzivatel {
			get {
				return this._Uzivatel;
			}
			set {
				if ((this._Uzivatel != value)) {
					this.SendPropertyChanging();
					this._Uzivatel = value;
					this.SendPropertyChanged("Uzivatel");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="poznamka", Storage="_Poznamka", DbType="NVarChar(2048)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=9)]
		public string Poznamka {
			get {
				return this._Poznamka;
			}
			set {
				if ((this._Poznamka != value)) {
					this.SendPropertyChanging();
					this._Poznamka = value;
					this.SendPropertyChanged("Poznamka");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="idTypKonverze", Storage="_IdTypKonverze", DbType="Int NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=10)]
		public int IdTypKonverze {
			get {
				return this._IdTypKonverze;
			}
			set {
				if ((this._IdTypKonverze != value)) {
					this.SendPropertyChanging();
					this._IdTypKonverze = value;
					this.SendPropertyChanged("IdTypKonverze");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="idTypPoplatku", Storage="_IdTypPoplatku", DbType="Int NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=11)]
		public int IdTypPoplatku {
			get {
				return this._IdTypPoplatku;
			}
			set {
				if ((this._IdTypPoplatku != value)) {
					this.SendPropertyChanging();
					this._IdTypPoplatku = value;
					this.SendPropertyChanged("IdTypPoplatku");
				}
			}
		}
		
		/// <summary>
		/// Stored as Float, so the fee is a binary floating-point number, not a decimal.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="poplatek", Storage="_Poplatek", DbType="Float NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=12)]
		public double Poplatek {
			get {
				return this._Poplatek;
			}
			set {
				if ((this._Poplatek != value)) {
					this.SendPropertyChanging();
					this._Poplatek = value;
					this.SendPropertyChanged("Poplatek");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="idZadatel", Storage="_IdZadatel", DbType="Int")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=13)]
		public System.Nullable<int> IdZadatel {
			get {
				return this._IdZadatel;
			}
			set {
				// Nullable comparison: changing from null to a value, or back, counts as a change
				// and raises both events.
				if ((this._IdZadatel != value)) {
					this.SendPropertyChanging();
					this._IdZadatel = value;
					this.SendPropertyChanged("IdZadatel");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Uzivatel-Konverze", Storage="_LoginUzivatel", ThisKey="Login", OtherKey="Login", IsForeignKey=true)]
		public Uzivatel LoginUzivatel {
			get {
				return this._LoginUzivatel.Entity;
			}
			set {
				Uzivatel previousValue = this._LoginUzivatel.Entity;
				// Runs on a real change, or on the first assignment even when the value is null,
				// so that an explicit null is recorded as assigned.
				if (((previousValue != value) 
							|| (this._LoginUzivatel.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					// Entity is cleared first, so a call back from the old user's collection finds
					// nothing left to undo.
					if ((previousValue != null)) {
						this._LoginUzivatel.Entity = null;
						previousValue.Konverze1.Remove(this);
					}
					this._LoginUzivatel.Entity = value;
					if ((value != null)) {
						value.Konverze1.Add(this);
						// The key is copied from the user; e.g. assigning a user whose Login is
						// "op1" stores "op1" in the Login column.
						this._Login = value.Login;
					}
					else {
						// Clearing the user leaves Login null, which the NOT NULL column rejects
						// on submit unless another user is assigned before then.
						this._Login = default(string);
					}
					this.SendPropertyChanged("LoginUzivatel");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Konverze-TypKonverze", Storage="_Enum_TypKonverze", ThisKey="IdTypKonverze", OtherKey="IdTypKonverze", IsForeignKey=true)]
		public Enum_TypKonverze Enum_TypKonverze {
			get {
				return this._Enum_TypKonverze.Entity;
			}
			set {
				Enum_TypKonverze previousValue = this._Enum_TypKonverze.Entity;
				if (((previousValue != value) 
							|| (this._Enum_TypKonverze.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						this._Enum_TypKonverze.Entity = null;
						previousValue.Konverze1.Remove(this);
					}
					this._Enum_TypKonverze.Entity = value;
					if ((value != null)) {
						// Adding to the new parent's collection keeps that parent's Konverze1 list
						// consistent without reloading it.
						value.Konverze1.Add(this);
						this._IdTypKonverze = value.IdTypKonverze;
					}
					else {
						// Clearing the type sets IdTypKonverze to 0.
						this._IdTypKonverze = default(int);
					}
					this.SendPropertyChanged("Enum_TypKonverze");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Konverze-TypPoplatku", Storage="_Enum_TypPoplatku", ThisKey="IdTypPoplatku", OtherKey="IdTypPoplatku", IsForeignKey=true)]
		public Enum_TypPoplatku Enum_TypPoplatku {
			get {
				return this._Enum_TypPoplatku.Entity;
			}
			set {
				Enum_TypPoplatku previousValue = this._Enum_TypPoplatku.Entity;
				if (((previousValue != value) 
							|| (this._Enum_TypPoplatku.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						this._Enum_TypPoplatku.Entity = null;
						previousValue.Konverze1.Remove(this);
					}
					this._Enum_TypPoplatku.Entity = value;
					if ((value != null)) {
						value.Konverze1.Add(this);
						// Copies the fee type's key; clearing the reference below resets it to 0.
						this._IdTypPoplatku = value.IdTypPoplatku;
					}
					else {
						this._IdTypPoplatku = default(int);
					}
					this.SendPropertyChanged("Enum_TypPoplatku");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Konverze-Zadatel", Storage="_Zadatel", ThisKey="IdZadatel", OtherKey="IdZadatel", IsForeignKey=true)]
		public Zadatel Zadatel {
			get {
				return this._Zadatel.Entity;
			}
			set {
				Zadatel previousValue = this._Zadatel.Entity;
				if (((previousValue != value) 
							|| (this._Zadatel.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						this._Zadatel.Entity = null;
						previousValue.Konverze1.Remove(this);
					}
					this._Zadatel.Entity = value;
					if ((value != null)) {
						value.Konverze1.Add(this);
						// Copies the Zadatel key; unlike the int keys, clearing the reference
						// below stores null, so the row points at no Zadatel rather than at id 0.
						this._IdZadatel = value.IdZadatel;
					}
					else {
						this._IdZadatel = default(Nullable<int>);
					}
					this.SendPropertyChanged("Zadatel");
				}
			}
		}
		
		/// <summary>
		/// The result side of the one-to-one link: VysledekKonverze holds the foreign key, so this
		/// end only keeps both references in step.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Konverze-VysledekKonverze", Storage="_VysledekKonverze", ThisKey="IdKonverze", OtherKey="IdKonverze", IsUnique=true, IsForeignKey=false)]
		public VysledekKonverze VysledekKonverze {
			get {
				return this._VysledekKonverze.Entity;
			}
			set {
				VysledekKonverze previousValue = this._VysledekKonverze.Entity;
				if (((previousValue != value) 
							|| (this._VysledekKonverze.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						this._VysledekKonverze.Entity = null;
						// Both ends of this link are single references, so the old result's
						// Konverze1 is cleared instead of removing from a collection.
						previousValue.Konverze1 = null;
					}
					this._VysledekKonverze.Entity = value;
					if ((value != null)) {
						// No key is copied here, because IdKonverze belongs to this row and the
						// result side holds the foreign key.
						value.Konverze1 = this;
					}
					this.SendPropertyChanged("VysledekKonverze");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// The changing event is raised before the field changes, so a DataContext can capture the
		/// original values.
		/// </summary>
		protected virtual void SendPropertyChanging() {
			if ((this.PropertyChanging != null)) {
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// The changed event names the property that was set.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName) {
			if ((this.PropertyChanged != null)) {
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Each EntityRef is reset to its default, the empty and unloaded state; deserialization
		/// skips the constructor, so OnDeserializing calls this too.
		/// </summary>
		private void Initialize() {
			this._LoginUzivatel = default(EntityRef<Uzivatel>);
			this._Enum_TypKonverze = default(EntityRef<Enum_TypKonverze>);
			this._Enum_TypPoplatku = default(EntityRef<Enum_TypPoplatku>);
			this._Zadatel = default(EntityRef<Zadatel>);
			this._VysledekKonverze = default(EntityRef<VysledekKonverze>);
		}
		
		[global::System.Runtime.Serialization.OnDeserializing()]
		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context) {
			this.Initialize();
		}
	}
}
