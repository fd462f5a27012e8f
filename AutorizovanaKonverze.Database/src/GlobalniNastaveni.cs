/*
 * Maps one settings row for LINQ to SQL and DataContract serialization: an integer key and an
 * NText column holding the text. Each setter raises PropertyChanging before and PropertyChanged
 * after a real change, so a DataContext can track edits.
 */
namespace AutorizovanaKonverze.Database {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;
	using System.Runtime.Serialization;
	
	/// <summary>
	/// One serialized settings document per row; the ids are fixed (1 application, 2 conversion
	/// template, 3 global conversion settings, see Constants.SettingsDbId).
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute()]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class GlobalniNastaveni : INotifyPropertyChanging, INotifyPropertyChanged {
		
		/// <summary>
		/// Shared by every instance and property; the changing event carries an empty name, so
		/// listeners learn only that something on the entity is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _IdGlobalniNastaveni;
		
		private string _Xml;
		
		/// <summary>
		/// Not database-generated: the caller supplies the id of the settings row.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="idGlobalniNastaveni", Storage="_IdGlobalniNastaveni", DbType="Int NOT NULL", IsPrimaryKey=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		public int IdGlobalniNastaveni {
			get {
				return this._IdGlobalniNastaveni;
			}
			set {
				// Equal assignments are skipped, so no events fire and the row is not marked as
				// changed.
				if ((this._IdGlobalniNastaveni != value)) {
					this.SendPropertyChanging();
					this._IdGlobalniNastaveni = value;
					this.SendPropertyChanged("IdGlobalniNastaveni");
				}
			}
		}
		
		/// <summary>
		/// UpdateCheck.Never leaves this column out of the conflict check LINQ to SQL adds to
		/// UPDATE statements, so only the key is compared when the row is saved.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="xml", Storage="_Xml", DbType="NText", UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		public string Xml {
			get {
				return this._Xml;
			}
			set {
				if ((this._Xml != value)) {
					this.SendPropertyChanging();
					this._Xml = value;
					this.SendPropertyChanged("Xml");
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
				// A new args object is made per call because the property name differs each time.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
