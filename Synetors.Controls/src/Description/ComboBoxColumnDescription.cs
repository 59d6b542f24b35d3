using System;
using System.Linq;

namespace Synetors.Controls.Description {
	// AUTO-GENERATED from ComboBoxColumnDescription
	// DO NOT EDIT.
	[global::System.Runtime.CompilerServices.DontHideAttribute]
	[global::System.Runtime.CompilerServices.DontObfuscateAttribute]
	public class ComboBoxColumnDescription : DataGridColumnDescription {
		[global::System.Runtime.CompilerServices.DontObfuscateAttribute]
		static bool __canMarshalByValue = true;
		[global::System.Runtime.CompilerServices.DontObfuscateAttribute]
		static string __marshalByValueAlias = "ComboBoxColumn";

		string _dataSourceRef;
		BaseDataSourceDescription _dataSource;
		BaseGenericDataSourceDescription _genericDataSource;
		string _textField;
		string _valueField;

		public override string Type { get { return "ComboBoxColumn"; } }
		public ComboBoxColumnDescription() {
		}

		/// "DataSourceRef","DataSourceRef",(w:ItemsSource,xam:ItemsSource,wc:dataSource,p:ItemsSource)DataRef::object
		[global::System.Runtime.CompilerServices.ClientNameAttribute("dataSourceRef")]
		public string DataSourceRef {
			get { return _dataSourceRef;}
			set { _dataSourceRef = value; MarkDirty("DataSourceRef");}
		}


		/// "DataSource","DataSource",(w:ItemsSource,xam:ItemsSource,p:ItemsSource)ExportedType:BaseDataSource:BaseDataSource
		[global::System.Runtime.CompilerServices.ClientNameAttribute("dataSource")]
		public BaseDataSourceDescription DataSource {
			get { return _dataSource;}
			set { _dataSource = value; MarkDirty("DataSource");}
		}


		/// "GenericDataSource","GenericDataSource",(w:ItemsSource,xam:ItemsSource,wc:dataSource,p:ItemsSource)ExportedType:BaseGenericDataSource:BaseGenericDataSource
		[global::System.Runtime.CompilerServices.ClientNameAttribute("genericDataSource")]
		public BaseGenericDataSourceDescription GenericDataSource {
			get { return _genericDataSource;}
			set { _genericDataSource = value; MarkDirty("GenericDataSource");}
		}


		/// "TextField","TextField",String
		[global::System.Runtime.CompilerServices.ClientNameAttribute("textField")]
		public string TextField {
			get { return _textField;}
			set { _textField = value; MarkDirty("TextField");}
		}


		/// "ValueField","ValueField",String
		[global::System.Runtime.CompilerServices.ClientNameAttribute("valueField")]
		public string ValueField {
			get { return _valueField;}
			set { _valueField = value; MarkDirty("ValueField");}
		}


	}
}
