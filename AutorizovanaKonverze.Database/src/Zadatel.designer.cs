#pragma warning disable 1591

namespace AutorizovanaKonverze.Database
{
	using System.Data.Linq;
	using global::System.Data.Linq.Mapping;
	using global::System.Runtime.Serialization;
	using global::System;
	using global::System.ComponentModel;
	using global::System.Linq;
	using global::System.Text;
	using global::System.Threading;
	using global::System.Diagnostics;
	using global::System.Reflection;
	using global::System.Collections.Generic;
	using AutorizovanaKonverze.Global;
	
	[global::System.Runtime.Serialization.DataContractAttribute()]
	[global::System.Data.Linq.Mapping.TableAttribute()]
	public class Zadatel : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private int _IdZadatel;
		private string _Zadatel1;
		private EntitySet<Konverze1> _Konverze1;
        private bool serializing;
        private PropertyChangingEventHandler propertyChangingHandler;
		private PropertyChangedEventHandler propertyChangedHandler;
		
		public Zadatel()
		{
			this.Initialize();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="idZadatel", Storage="_IdZadatel", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		public int IdZadatel
		{
			get
			{
				return this._IdZadatel;
			}
			set
			{
				if ((this._IdZadatel != value))
				{
					this.SendPropertyChanging();
					this._IdZadatel = value;
					this.SendPropertyChanged("IdZadatel");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="zadatel", Storage="_Zadatel1", DbType="NVarChar(2048) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		public string Zadatel1
		{
			get
			{
				return this._Zadatel1;
			}
			set
			{
				if ((this._Zadatel1 != value))
				{
					this.SendPropertyChanging();
					this._Zadatel1 = value;
					this.SendPropertyChanged("Zadatel1");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, EmitDefaultValue=false)]
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Konverze-Zadatel", Storage="_Konverze1", ThisKey="IdZadatel", OtherKey="IdZadatel", DeleteRule="NO ACTION")]
		public EntitySet<Konverze1> Konverze1
		{
			get
			{
				if ((this.serializing && (this._Konverze1.HasLoadedOrAssignedValues == false)))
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

        public event PropertyChangingEventHandler PropertyChanging
        {
            add
            {
                PropertyChangingEventHandler handler = this.propertyChangingHandler;
                PropertyChangingEventHandler handler2;
                do
                {
                    handler2 = handler;
                    PropertyChangingEventHandler handler3 = (PropertyChangingEventHandler)Delegate.Combine(handler2, value);
                    handler = Interlocked.CompareExchange<PropertyChangingEventHandler>(ref this.propertyChangingHandler, handler3, handler2);
                }
                while (handler != handler2);
            }
            remove
            {
                PropertyChangingEventHandler handler = this.propertyChangingHandler;
                PropertyChangingEventHandler handler2;
                do
                {
                    handler2 = handler;
                    PropertyChangingEventHandler handler3 = (PropertyChangingEventHandler)Delegate.Remove(handler2, value);
                    handler = Interlocked.CompareExchange<PropertyChangingEventHandler>(ref this.propertyChangingHandler, handler3, handler2);
                }
                while (handler != handler2);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler handler = this.propertyChangedHandler;
                PropertyChangedEventHandler handler2;
                do
                {
                    handler2 = handler;
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler)Delegate.Combine(handler2, value);
                    handler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, handler3, handler2);
                }
                while (handler != handler2);
            }
            remove
            {
                PropertyChangedEventHandler handler = this.propertyChangedHandler;
                PropertyChangedEventHandler handler2;
                do
                {
                    handler2 = handler;
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler)Delegate.Remove(handler2, value);
                    handler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, handler3, handler2);
                }
                while (handler != handler2);
            }
        }
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        protected virtual void SendPropertyChanging()
        {
            if (this.propertyChangingHandler != null)
            {
                this.propertyChangingHandler(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if (this.propertyChangedHandler != null)
            {
                this.propertyChangedHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
		
		private void attach_Konverze1(Konverze1 entity)
		{
			this.SendPropertyChanging();
			entity.Zadatel = this;
		}
		
		private void detach_Konverze1(Konverze1 entity)
		{
			this.SendPropertyChanging();
			entity.Zadatel = null;
		}
		
		private void Initialize()
		{
			_Konverze1 = new EntitySet<Konverze1>(new Action<Konverze1>(this.attach_Konverze1), new Action<Konverze1>(this.detach_Konverze1));
		}

        [OnDeserializing]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void OnDeserializing(StreamingContext context)
        {
            this.Initialize();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [OnSerializing]
        public void OnSerializing(StreamingContext context)
        {
            this.serializing = true;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [OnSerialized]
        public void OnSerialized(StreamingContext context)
        {
            this.serializing = false;
        }
	}
}
#pragma warning restore 1591
