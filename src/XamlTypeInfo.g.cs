namespace Selnevel.IJ.IJPU.IJPU_XamlTypeInfo
{
    /// <summary>
    /// The XAML type information of this application: the types its XAML names, found by type or by
    /// full name, and created on the loader's behalf.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal partial class XamlTypeInfoProvider
    {
        private static readonly global::System.Type[] typeTable =
        {
            typeof(global::Selnevel.IJ.IJPU.CommonControl.SEButton),
            typeof(global::Selnevel.IJ.IJPU.CommonControl.TextButton),
            typeof(global::Selnevel.IJ.IJPU.Notify.Notification.BatteryLevelControl),
            typeof(global::Selnevel.IJ.IJPU.Notify.Notification.InkbarControl),
        };

        private global::System.Collections.Generic.Dictionary<string, global::Windows.UI.Xaml.Markup.IXamlType> xamlTypes =
            new global::System.Collections.Generic.Dictionary<string, global::Windows.UI.Xaml.Markup.IXamlType>();

        public global::Windows.UI.Xaml.Markup.IXamlType GetXamlTypeByType(global::System.Type type)
        {
            return type == null ? null : this.GetXamlTypeByName(type.FullName);
        }

        public global::Windows.UI.Xaml.Markup.IXamlType GetXamlTypeByName(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
            {
                return null;
            }

            lock (this.xamlTypes)
            {
                global::Windows.UI.Xaml.Markup.IXamlType xamlType;
                if (this.xamlTypes.TryGetValue(typeName, out xamlType))
                {
                    return xamlType;
                }

                foreach (global::System.Type type in XamlTypeInfoProvider.typeTable)
                {
                    if (type.FullName == typeName)
                    {
                        xamlType = new XamlUserType(type);
                        this.xamlTypes.Add(typeName, xamlType);
                        return xamlType;
                    }
                }

                return null;
            }
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class XamlUserType : global::Windows.UI.Xaml.Markup.IXamlType
    {
        private global::System.Type underlyingType;

        public XamlUserType(global::System.Type underlyingType)
        {
            this.underlyingType = underlyingType;
        }

        public global::System.Type UnderlyingType
        {
            get { return this.underlyingType; }
        }

        public object ActivateInstance()
        {
            return global::System.Activator.CreateInstance(this.underlyingType, true);
        }
    }
}
