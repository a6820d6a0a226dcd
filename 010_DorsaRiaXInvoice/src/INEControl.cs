/*
 * Holds the electoral complement data (process type, committee type, accounting identifier,
 * version and entities) and edits it through a modal WPF window. INEControl keeps the values,
 * copies them into a new INEComplemento window in Show, and copies the window's values back after
 * it closes. When Save is pressed, the window rebuilds the entity list from its row controls in
 * PreValidaciones and shows a popup on the first field that fails. DatosValidos applies similar
 * rules to the stored data without any UI. Entidad stores an entity's accounting numbers as
 * integers but exposes them as a comma-separated string.
 */
#region Usings
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Collections.Generic;
using DorsaRia.XInvoice.Utilities;
using DorsaRia.XInvoice.Properties;
using System.ComponentModel;
using System.Windows.Input;
using XI = DorsaRia.XInvoice;
#endregion

namespace DorsaRia.XInvoice
{
    /// <summary>
    /// Key and description pair; only a change of IsSelectable raises PropertyChanged, so only that
    /// property updates bound WPF elements.
    /// </summary>
    internal class ClaveEntidad : INotifyPropertyChanged
    {
        private string _key;
        private string _description;
        private bool _isSelectable;
        
        internal ClaveEntidad(string key, string description)
        {
            _key = key;
            _description = description;
            _isSelectable = true;
        }
        
        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }
        
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        
        public bool IsSelectable
        {
            get { return _isSelectable; }
            set
            {
                _isSelectable = value;
                var handler = PropertyChanged;
                if(handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("IsSelectable"));
                }
            }

        }
        
        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }

    /// <summary>
    /// One entity of the complement: a key, a scope and a list of integer accounting numbers.
    /// </summary>
    public class Entidad
    {
        #region Private Members
        private string _clave;
        private string _ambito;
        private List<int> _listaContabilidad;
        #endregion
        
        public Entidad() : this("", "")
        {
            
        }
        
        public Entidad(string clave, string ambito)
        {
            _clave = clave;
            _ambito = ambito;
            _listaContabilidad = new List<int>();
        }

        /// <summary>
        /// Used by PreValidaciones, which has already split the row's account fields, so no parsing
        /// happens here.
        /// </summary>
        internal void AgregarContabilidad(int contabilidad)
        {
            _listaContabilidad.Add(contabilidad);
        }
        
        #region Public Properties
        public string Clave
        {
            get { return _clave; }
            set { _clave = value; }
        }
        
        public string Ambito
        {
            get { return _ambito; }
            set { _ambito = value; }
        }

        /// <summary>
        /// The getter joins with commas, e.g. [12, 34] gives "12,34". The setter appends to the
        /// existing list rather than replacing it, and any parse failure clears the whole list,
        /// including earlier entries. "12,34" adds 12 and 34; "12,x" adds 12, fails on "x" and
        /// leaves the list empty. An empty string also ends empty, since splitting it yields one
        /// empty item that does not convert.
        /// </summary>
        public string Contabilidad
        {
            get { return String.Join(",", _listaContabilidad); }
            set
            {
                try
                {
                    var listaConta = value.Split(',');
                    foreach(var value_conta in listaConta)
                    {
                        _listaContabilidad.Add(Convert.ToInt32(value_conta));
                    }
                }
                catch(Exception)
                {
                    _listaContabilidad.Clear();
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Values live here between dialog sessions; Show hands them to the window and takes the
    /// window's values back.
    /// </summary>
    public class INEControl
    {
        #region Private Members
        private string _tipoProceso;
        private string _tipoComite;
        private int _idContabilidad;
        private string _version;
        private List<Entidad> _entidades;
        #endregion

        public INEControl()
        {
            _tipoProceso = "";
            _tipoComite = "";
            _idContabilidad = 0;
            _version = "";
            _entidades = new List<Entidad>();
        }
        
        #region Public Properties
        public string TipoProceso
        {
            get { return _tipoProceso; }
            set { _tipoProceso = value; }
        }

        public string TipoComite
        {
            get { return _tipoComite; }
            set { _tipoComite = value; }
        }

        public int IdContabilidad
        {
            get { return _idContabilidad; }
            set { _idContabilidad = value; }
        }

        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        /// <summary>
        /// Returns a copy, so changing the array does not change the stored entities;
        /// AgregarEntidad is the way to add one.
        /// </summary>
        public Entidad[] Entidades
        {
            get { return _entidades.ToArray(); }
        }

        public int TotalEntidades
        {
            get { return _entidades.Count; }
        }
        #endregion

        /// <summary>
        /// The contabilidad string goes through Entidad.Contabilidad, so an unparseable value
        /// leaves the entity with no accounts instead of throwing.
        /// </summary>
        public void AgregarEntidad(string clave, string ambito, string contabilidad)
        {
            var entidad = new Entidad(clave, ambito);
            entidad.Contabilidad = contabilidad;
            _entidades.Add(entidad);
        }

        /// <summary>
        /// Process type is required, and "Ordinario" also requires a committee type. "Ordinario"
        /// with "Ejecutivo Nacional" needs IdContabilidad above zero and skips the entities. Every
        /// other case needs at least one entity, each with a key of one to three characters. Any
        /// exception counts as invalid.
        /// </summary>
        public bool DatosValidos()
        {
            try
            {
                if(_tipoProceso.IsEmpty())
                {
                    return false;
                }
                if(_tipoProceso == "Ordinario" && _tipoComite.IsEmpty())
                {
                    return false;
                }
                
                if(_tipoProceso == "Ordinario" && _tipoComite == "Ejecutivo Nacional")
                {
                    if(_idContabilidad <= 0)
                    {
                        return false;
                    }
                }
                else
                {
                    if(_entidades.Count < 1)
                    {
                        return false;
                    }

                    // In this branch "Ordinario" never comes with "Ejecutivo Nacional", so the
                    // scope is required exactly when the process is not "Ordinario": "Campaña"
                    // requires it, while "Ordinario" with "Ejecutivo Estatal" does not.
                    bool ambitoRequerido = !(_tipoProceso == "Ordinario" && _tipoComite != "Ejecutivo Nacional");
                    List<Entidad> entidadesUnicas = new List<Entidad>();

                    foreach(var entity in _entidades)
                    {
                        //---------------------- VALIDACIONES PARA EL CAMPO "CLAVE" ----------------------
                        if(entity.Clave.IsEmpty() || entity.Clave.Length > 3)
                        {
                            return false;
                        }
                        //---------------------- VALIDACIONES PARA EL CAMPO "AMBITO" ----------------------
                        if(ambitoRequerido)
                        {
                            if(entity.Ambito.IsEmpty() || entity.Ambito == "SELECCIONE")
                            {
                                return false;
                            }
                        }
                        // Duplicates are checked against the entities already accepted in this
                        // loop, so the second of two equal entries is the one rejected. "Ejecutivo
                        // Estatal" forbids repeated keys; every case forbids repeated key and
                        // scope pairs.
                        if(_tipoComite == "Ejecutivo Estatal" && entidadesUnicas.Contains(entity.Clave))
                        {
                            return false;
                        }
                        if(entidadesUnicas.Contains(entity.Clave, entity.Ambito))
                        {
                            return false;
                        }
                        
                            // Stores an empty scope when none is required, as PreValidaciones does
                            // when it saves a row.
                            string ambito = (ambitoRequerido) ? entity.Ambito : "";
                            entidadesUnicas.Add(new Entidad(entity.Clave, ambito));
                    }
                    entidadesUnicas.Clear();
                }
            }
            catch(Exception)
            {
                return false;
            }

            return true;
        }

        [STAThread]
        public void Show()
        {
            // A new window is created on each call, so rows from an earlier session are not
            // carried over.
            XI.INEComplemento complemento = new XI.INEComplemento();

            if(_tipoProceso != null)
            {
                complemento.TipoProceso = _tipoProceso;
            }
            if(_tipoComite != null)
            {
                complemento.TipoComite = _tipoComite;
            }
            // The window's IdContabilidad setter writes the number into the text box, so zero is
            // skipped to leave the box empty rather than showing "0".
            if(_idContabilidad > 0)
            {
                complemento.IdContabilidad = _idContabilidad;
            }
            // The window's Version setter ignores empty values, so an empty version here keeps the
            // default read from settings.
            if(_version != null)
            {
                complemento.Version = _version;
            }
            if(_entidades.Count > 0)
            {
                complemento.Entidades = _entidades;
            }

            // Lets keyboard input reach the WPF window when it is opened from a Windows Forms
            // application.
            ElementHost.EnableModelessKeyboardInterop(complemento);
            // ShowDialog returns a nullable bool; both null and false give a false Result.
            Result = (complemento.ShowDialog() == true) ? true : false;
            // Values are copied back even when the dialog was not accepted; the Cancel button has
            // already reset them to empty and zero, while Version is kept. After this, _entidades
            // is the window's own list.
            _tipoProceso = complemento.TipoProceso;
            _tipoComite = complemento.TipoComite;
            _idContabilidad = complemento.IdContabilidad;
            _version = complemento.Version;
            _entidades = complemento.Entidades;
        }

        public bool Result { get; private set; }
    }
    
    public partial class INEComplemento : Window
    {
        #region Private Members
        private string _tipoProceso;
        private string _tipoComite;
        private int _idContabilidad;
        private string _version;
        private List<Entidad> _entidades;
        #endregion

        /// <summary>
        /// The complement version comes from application settings; if reading them throws, "1.1" is
        /// used.
        /// </summary>
        public INEComplemento()
        {
            try
            {
                _version = Settings.Default.VersionComplementoINE;
            }
            catch(Exception)
            {
                _version = "1.1";
            }
            _tipoProceso = "";
            _tipoComite = "";
            _idContabilidad = 0;
            InitializeComponent();
            _entidades = new List<Entidad>();
        }

        #region Public Properties
        /// <summary>
        /// Empty values are ignored. Otherwise the value is selected in the combo box, which also
        /// drives the XAML triggers that enable the committee and accounting fields.
        /// </summary>
        public string TipoProceso
        {
            get { return _tipoProceso; }
            set
            {
                if(!value.IsEmpty())
                {
                    _tipoProceso = value;
                    uxProcessType.SelectedValue = _tipoProceso;
                }
            }
        }

        public string TipoComite
        {
            get { return _tipoComite; }
            set
            {
                if(!value.IsEmpty())
                {
                    _tipoComite = value;
                    uxCommitteeType.SelectedValue = _tipoComite;
                }
            }
        }

        public int IdContabilidad
        {
            get { return _idContabilidad; }
            set
            {
                _idContabilidad = value;
                uxContability.Text = _idContabilidad.ToString();
            }
        }

        public string Version
        {
            get { return _version; }
            set
            {
                if(!value.IsEmpty())
                {
                    _version = value;
                }
            }
        }

        /// <summary>
        /// Copies each entity into the window's list and adds a prefilled row for it; the caller's
        /// list is only read.
        /// </summary>
        public List<Entidad> Entidades
        {
            get { return _entidades; }
            set
            {
                _entidades.Clear();
                foreach(var _entidad in value)
                {
                    _entidades.Add(_entidad);
                    AddEntity(_entidad);
                }
            }
        }
        #endregion

        //------------------------ EVENTOS DE INTERFAZ GRÁFICA ------------------------
        void Contability_KeyDown(object sender, KeyEventArgs e)
        {
            // Accepts only the top-row and keypad digit keys; every other key is marked handled so
            // the text box ignores it. The box's MaxLength keeps the identifier to six digits,
            // which Save_Click parses with int.TryParse.
            if ( ((e.Key >= Key.D0 && e.Key <= Key.D9) && (Keyboard.Modifiers & ModifierKeys.Shift) == 0) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) )
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        
        /// <summary>
        /// Builds one row control; a null entity gives an empty row. Accounts are split on commas:
        /// the first becomes the row's initial list and the rest are added with AddAccount, e.g.
        /// "5,7" gives ["5"] and then adds "7". Splitting always yields at least one item, so an
        /// entity with no accounts gets one empty account field.
        /// </summary>
        private void AddEntity(Entidad entity)
        {
            INEEntidad entidad = new INEEntidad();

            if(entity != null)
            {
                entidad.ClaveEntidad = entity.Clave;
                entidad.Ambito = entity.Ambito;
                var contaArr = entity.Contabilidad.Split(',');
                if(contaArr.Length > 0)
                {
                    entidad.Contabilidad = new List<string>{contaArr[0]};
                    for(int i = 1; i < contaArr.Length; i++)
                    {
                        entidad.AddAccount(contaArr[i]);
                    }
                }
            }

            // The style disables the row's scope field while the process is "Ordinario" and the
            // committee is "Ejecutivo Estatal" or "Directivo Estatal". A MultiDataTrigger fires
            // only when all its conditions hold, so each committee value gets its own trigger, and
            // both triggers share the process condition and the setter.
            Style style = new Style { TargetType = typeof(INEEntidad) };
            var ctypetrigger = new MultiDataTrigger();
            var ntypetrigger = new MultiDataTrigger();

            var condition = new Condition();
            condition.Binding = new System.Windows.Data.Binding { Path = new PropertyPath("SelectedValue"), ElementName = "uxProcessType" };
            condition.Value = "Ordinario";

            ctypetrigger.Conditions.Add(condition);
            ntypetrigger.Conditions.Add(condition);

            ctypetrigger.Conditions.Add(new Condition { Binding = new System.Windows.Data.Binding { Path = new PropertyPath("SelectedValue"), ElementName = "uxCommitteeType" }, Value = "Ejecutivo Estatal" });
            ntypetrigger.Conditions.Add(new Condition { Binding = new System.Windows.Data.Binding { Path = new PropertyPath("SelectedValue"), ElementName = "uxCommitteeType" }, Value = "Directivo Estatal" });

            var setter = new Setter { Property = INEEntidad.AmbitEnabledProperty, Value = false };
            ctypetrigger.Setters.Add(setter);
            ntypetrigger.Setters.Add(setter);

            style.Triggers.Add(ctypetrigger);
            style.Triggers.Add(ntypetrigger);
            entidad.Style = style;
            uxEntityPanel.Children.Add(entidad);
        }

        private void AddEntity_Click(object sender, RoutedEventArgs e)
        {
            // Caps the panel at 76 rows.
            if(uxEntityPanel.Children.Count < 76)
            {
                AddEntity(null);
            }
        }
        
        /// <summary>
        /// Places the tip above a target whose top lies in the lower half of the window and below
        /// it otherwise: with a height of 480, a target at Y 300 is past 240 and gets Top. If the
        /// transform throws, for example when the target is not inside this window, the popup is
        /// closed instead.
        /// </summary>
        private void ShowPopup(UIElement target, string text)
        {
            try
            {
                if((target.TransformToAncestor(this).Transform(new Point(0, 0)).Y) > (Height / 2))
                {
                    uxPopupTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
                }
                else
                {
                    uxPopupTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                }
                uxPopupText.Text = text;
                uxPopupTip.PlacementTarget = target;
                uxPopupTip.IsOpen = true;
            }
            catch(Exception)
            {
                uxPopupTip.IsOpen = false;
            }
        }

        /// <summary>
        /// Rebuilds the entity list from the rows on every call and keeps it in _entidades only when
        /// every check passes, so after a failure _entidades still holds the earlier list. Index 0
        /// of both combo boxes is the "SELECCIONE" placeholder and counts as no selection. Checking
        /// stops at the first failing field, and the message is shown next to it.
        /// </summary>
        internal bool PreValidaciones()
        {
            List<Entidad> entidades = new List<Entidad>();

            try
            {
                if(uxProcessType.Text.IsEmpty() || uxProcessType.SelectedIndex == 0)
                {
                    ShowPopup(uxProcessType, "Debe seleccionar un valor para el campo \"Tipo de proceso\"");
                    return false;
                }
                if(uxProcessType.SelectedValue.ToString() == "Ordinario")
                {
                    if(uxCommitteeType.Text.IsEmpty() || uxCommitteeType.SelectedIndex == 0)
                    {
                        ShowPopup(uxCommitteeType, "Debe seleccionar un valor para el campo \"Tipo de comité\"");
                        return false;
                    }
                }
                if(uxProcessType.SelectedValue.ToString() == "Ordinario" && uxCommitteeType.SelectedValue.ToString() == "Ejecutivo Nacional")
                {
                    if(uxContability.Text.IsEmpty())
                    {
                        ShowPopup(uxContability, "Debe escribir un identificador para el campo \"Contabilidad\"");
                        return false;
                    }
                }
                else
                {
                    if(uxEntityPanel.Children.Count < 1)
                    {
                        ShowPopup(uxAddEntity, "Debe agregar al menos un elemento Entidad");
                        return false;
                    }
                    foreach(UIElement element in uxEntityPanel.Children)
                    {
                        var entity = (element as INEEntidad);
                        //---------------------- VALIDACIONES PARA EL CAMPO "CLAVE" ----------------------
                        if(entity.ClaveEntidad.IsEmpty() || entity.ClaveEntidad.Length > 3)
                        {
                            ShowPopup(element, "Debe seleccionar un valor para el campo \"Clave\" de la Entidad");
                            return false;
                        }
                        //---------------------- VALIDACIONES PARA EL CAMPO "AMBITO" ----------------------
                        if(entity.AmbitEnabled)
                        {
                            if(entity.Ambito.IsEmpty() || entity.Ambito == "SELECCIONE")
                            {
                                ShowPopup(element, "Debe seleccionar un valor para el campo \"Ámbito\" de la Entidad");
                                return false;
                            }
                        }
                        //---------------------- VALIDACIONES PARA EL CAMPO "CONTABILIDAD" ----------------------
                        if(uxCommitteeType.SelectedValue.ToString() == "Ejecutivo Estatal" && entidades.Contains(entity.ClaveEntidad))
                        {
                            ShowPopup(element, "El valor del campo \"Clave\" no debe repetirse en las Entidades");
                            return false;
                        }
                        // Compared with the entities already rebuilt in this pass, so the later of
                        // two duplicate rows is the one flagged.
                        if(entidades.Contains(entity.ClaveEntidad, entity.Ambito))
                        {
                            ShowPopup(element, "La combinación de valores de los campos \"Clave\" y \"Ámbito\" no debe repetirse");
                            return false;
                        }
                        // Contabilidad is the row's list of account texts; any empty field fails.
                        if(entity.Contabilidad.Contains(""))
                        {
                            ShowPopup(element, "Los campos \"Contabilidad\" de las Entidades no pueden estar vacíos");
                            return false;
                        }

                        // A disabled scope is saved as empty, whatever the row still shows.
                        string ambitoCorrecto = (entity.AmbitEnabled) ? entity.Ambito : "";
                        Entidad entidad = new Entidad(entity.ClaveEntidad, ambitoCorrecto);
                        foreach(var valConta in entity.Contabilidad)
                        {
                            // Convert.ToInt32 throws for text outside the int range; the catch
                            // below shows that message beside the Save button.
                            entidad.AgregarContabilidad(Convert.ToInt32(valConta));
                        }
                        entidades.Add(entidad);
                    }
                }
            }
            catch(Exception ex)
            {
                ShowPopup(uxSave, ex.Message);
                return false;
            }

            _entidades = entidades;
            return true;
        }
        
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Resets everything except Version and closes with DialogResult false; INEControl.Show
            // then copies these empty values back.
            _entidades.Clear();
            uxEntityPanel.Children.Clear();
            _tipoProceso = "";
            _tipoComite = "";
            _idContabilidad = 0;
            DialogResult = false;
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            if(PreValidaciones())
            {
                // Committee type and accounting id are read only from enabled fields. The XAML
                // enables the committee for "Ordinario" and the accounting box only for
                // "Ordinario" with "Ejecutivo Nacional"; disabled fields give "" and 0, and a
                // failed TryParse also leaves 0. The entities were already rebuilt by
                // PreValidaciones.
                _tipoProceso = (uxProcessType.SelectedIndex == 0) ? "" : uxProcessType.SelectedValue.ToString();
                if(uxCommitteeType.IsEnabled)
                {
                    _tipoComite = (uxCommitteeType.SelectedIndex == 0) ? "" : uxCommitteeType.SelectedValue.ToString();
                }
                else
                {
                    _tipoComite = "";
                }
                if(uxContability.IsEnabled)
                {
                    int.TryParse(uxContability.Text, out _idContabilidad);
                }
                else
                {
                    _idContabilidad = 0;
                }
                DialogResult = true;
            }
        }
    }
}
