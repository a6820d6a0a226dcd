/*
 * Backs one removable entry of the form: a key picker, a scope picker and a growable list of
 * account fields, all bound to the control itself. Picking a constituency or NAC key forces the
 * scope to Federal. Choosing Local clears such a key and greys those keys out, while Federal makes
 * them pickable again, so the two selection handlers drive each other through the combo boxes.
 * Account rows are added and removed in grid pairs of a spacer row and a content row, and each
 * row's text box binds by position into Contabilidad, so grid rows and list slots must stay in
 * step. (Render, the helper that turns a report into PDF or XPS bytes, is in Render.cs.)
 */
using LibraryResources;
using LibraryResources.Catalogos;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using DorsaRia.XInvoice.Utilities;
using Image = System.Drawing.Image;
using RenderingResult = Telerik.Reporting.Processing.RenderingResult;

namespace DorsaRia.XInvoice
{
    /// <summary>
    /// Lógica de interacción para INEEntidad.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public partial class INEEntidad : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults to the placeholder key, so through its SelectedValue binding the key combo
        /// starts on the placeholder entry.
        /// </summary>
        public static readonly DependencyProperty ClaveEntidadProperty = DependencyProperty.Register(
            "ClaveEntidad", typeof (string), typeof (INEEntidad),
            new FrameworkPropertyMetadata("SELECCIONE"));

        /// <summary>
        /// Also starts as SELECCIONE, which matches the first ComboBoxItem's Content and is ignored
        /// by EntityAmbit_Changed.
        /// </summary>
        public static readonly DependencyProperty AmbitoProperty = DependencyProperty.Register(
            "Ambito", typeof (string), typeof (INEEntidad),
            new FrameworkPropertyMetadata("SELECCIONE"));

        /// <summary>
        /// Item 0 is the placeholder with an empty second value. EntityKey_Changed skips entries
        /// whose Description is empty, and EntityAmbit_Changed resets the key to index 0, so the
        /// placeholder must stay first.
        /// </summary>
        private ObservableCollection<ClaveEntidad> ClavesEntidad = new ObservableCollection<ClaveEntidad>()
        {
             { "SELECCIONE", "" },
             { "AGU", "Aguascalientes" },
             { "BCN", "Baja California" },
             { "BCS", "Baja California Sur" },
             { "CAM", "Campeche" },
             { "CHP", "Chiapas" },
             { "CHH", "Chihuahua" },
             { "COA", "Coahuila" },
             { "COL", "Colima" },
             { "CR1", "Circunscripción 1" },
             { "CR2", "Circunscripción 2" },
             { "CR3", "Circunscripción 3" },
             { "CR4", "Circunscripción 4" },
             { "CR5", "Circunscripción 5" },
             { "DIF", "Ciudad de México" },
             { "DUR", "Durango" },
             { "GUA", "Guanajuato" },
             { "GRO", "Guerrero" },
             { "HID", "Hidalgo" },
             { "JAL", "Jalisco" },
             { "MEX", "Estado de México" },
             { "MIC", "Michoacán" },
             { "MOR", "Morelos" },
             { "NAC", "Nacional" },
             { "NAY", "Nayarit" },
             { "NLE", "Nuevo León" },
             { "OAX", "Oaxaca" },
             { "PUE", "Puebla" },
             { "QUE", "Querétaro" },
             { "ROO", "Quintana Roo" },
             { "SLP", "San Luis Potosí" },
             { "SIN", "Sinaloa" },
             { "SON", "Sonora" },
             { "TAB", "Tabasco" },
             { "TAM", "Tamaulipas" },
             { "TLA", "Tlaxcala" },
             { "VER", "Veracruz" },
             { "YUC", "Yucatán" },
             { "ZAC", "Zacatecas" }
        };

        /// <summary>
        /// Keys that only allow the federal scope; NAC is grouped here with the five
        /// constituencies.
        /// </summary>
        private string[] ClavesCircunscripcion = new string[] { "CR1", "CR2", "CR3", "CR4", "CR5", "NAC" };
        
        /// <summary>
        /// Starts with one slot because the fixed text box in the markup binds to Contabilidad[0];
        /// slot n belongs to the n-th added account row.
        /// </summary>
        private List<string> _contabilidad = new List<string>{""};

        public INEEntidad()
        {
            // Makes the control its own binding source for ClaveEntidad, Ambito, AmbitEnabled and
            // the Contabilidad index bindings.
            DataContext = this;
            InitializeComponent();
            // Assigned after InitializeComponent, once uxEntityKey exists; the combo displays and
            // selects by Key.
            uxEntityKey.ItemsSource = ClavesEntidad;
        }

        public string ClaveEntidad
        {
            get { return (string) GetValue(ClaveEntidadProperty); }
            set { SetValue(ClaveEntidadProperty, value); }
        }

        public string Ambito
        {
            get { return (string)GetValue(AmbitoProperty); }
            set { SetValue(AmbitoProperty, value); }
        }

        /// <summary>
        /// Account text boxes bind to fixed positions in this list, so a replacement list needs at
        /// least as many items as there are account rows. Raising PropertyChanged makes those index
        /// bindings re-read the new list.
        /// </summary>
        public List<string> Contabilidad { 
            get
            {
                return _contabilidad;
            } 
            set
            {
                _contabilidad = value;
                if (_contabilidad != null) PropertyChanged(this, new PropertyChangedEventArgs("Contabilidad"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public static readonly DependencyProperty AmbitEnabledProperty = DependencyProperty.Register(
            "AmbitEnabled", typeof(Boolean), typeof(INEEntidad),
            new FrameworkPropertyMetadata(true));

        /// <summary>
        /// The scope combo's IsEnabled binds to this; while it is false, EntityKey_Changed no
        /// longer forces Federal.
        /// </summary>
        internal bool AmbitEnabled
        {
            get { return (bool)GetValue(AmbitEnabledProperty); }
            set { SetValue(AmbitEnabledProperty, value); }
        }

        /// <summary>
        /// Removes the whole entry from the panel that hosts it.
        /// </summary>
        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            (Parent as Panel).Children.Remove(this);
        }

        /// <summary>
        /// Rows 0 to 2 hold the fixed fields, and each added account takes a 10-pixel spacer row
        /// plus an Auto row, so after k additions there are 3 + 2k rows.
        /// </summary>
        internal void AddAccount(string idContabilidad)
        {
            var label = new Label { Content = "Contabilidad" };
            var dockPanel = new DockPanel { Margin = new Thickness(10, 0, 0, 0) };
            var button = new Button
            {
                Width = 26,
                Height = 26,
                Padding = new Thickness(5),
                Background = new SolidColorBrush(Colors.Tomato),
                Content = new Path
                {
                    Data = Geometry.Parse("M0,2 L0,1 L3,1 L3,2Z"),
                    Stretch = Stretch.Uniform,
                    Fill = new SolidColorBrush(Colors.White),
                }
            };
            button.Click += DeleteAccount_Click;
            DockPanel.SetDock(button, Dock.Right);
            var textBox = new TextBox { Margin = new Thickness(0, 0, 5, 0), MaxLength = 6 };
            // Slot for the new row: with 3 rows the first addition gets 1, and with 5 rows the
            // next gets 2. Contabilidad.Add appends, so the two only agree while the list length
            // equals this index.
            int index = (uxEntityGrid.RowDefinitions.Count - 3)/2 + 1;
            Contabilidad.Add(idContabilidad);
            textBox.SetBinding(TextBox.TextProperty, new Binding("Contabilidad[" + index + "]") { });
            textBox.KeyDown += Contability_KeyDown;
            dockPanel.Children.Add(button);
            dockPanel.Children.Add(textBox);
            // Spacer row first, then the content row; label and dock panel go into the last one,
            // e.g. row 4 for the first account.
            uxEntityGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10) });
            uxEntityGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(label, uxEntityGrid.RowDefinitions.Count - 1);
            Grid.SetRow(dockPanel, uxEntityGrid.RowDefinitions.Count - 1);
            Grid.SetColumn(dockPanel, 1);
            // The label is added directly before its dock panel, and DeleteAccount_Click relies on
            // that to remove the child just before the dock panel as its label.
            uxEntityGrid.Children.Add(label);
            uxEntityGrid.Children.Add(dockPanel);
        }

        /// <summary>
        /// Removes one added account pair and moves the later pairs up.
        /// </summary>
        private void DeleteAccount_Click(object sender, RoutedEventArgs e)
        {
            DockPanel selectedDockPanel = ((sender as Button).Parent as DockPanel);
            int row = Grid.GetRow(selectedDockPanel);
            int count = uxEntityGrid.Children.IndexOf(selectedDockPanel);
            // The dock panel is removed first so its label is still at count - 1.
            uxEntityGrid.Children.RemoveAt(count);
            uxEntityGrid.Children.RemoveAt(count - 1);
            // Slot just before the deleted row's own: row 4, which is slot 1, gives 0, and row 6
            // gives 1.
            int index = (row - 3) / 2;
            // From count - 1 on are the children that followed the deleted pair. Each moves up two
            // rows, and each text box has its current text copied into the next slot from index
            // and is rebound there, so a box at row 6 moves to row 4 and binds slot 1.
            for (int i = count - 1; i < uxEntityGrid.Children.Count; i++)
            {
                var child = (uxEntityGrid.Children[i]);
                Grid.SetRow(child, Grid.GetRow(child) - 2);
                if (child is DockPanel)
                {
                    index++;
                    var txtBox = ((child as DockPanel).Children[1] as TextBox);
                    Contabilidad[index] = txtBox.Text;
                    txtBox.SetBinding(TextBox.TextProperty, new Binding("Contabilidad[" + index + "]") { });
                }
            }
            // index + 1 is the slot just past the last moved row: the deleted row's own slot when
            // nothing moved, otherwise the stale tail slot.
            Contabilidad.RemoveAt(index + 1);
            // The content row is removed before its spacer so that row - 1 still points at the
            // spacer.
            uxEntityGrid.RowDefinitions.RemoveAt(row);
            uxEntityGrid.RowDefinitions.RemoveAt(row - 1);
        }

        private void AddAccount_Click(object sender, RoutedEventArgs e)
        {
            AddAccount("");
        }

        /// <summary>
        /// Only digit keys from the top row and the number pad pass; any other key reaching this
        /// handler is marked handled.
        /// </summary>
        private void Contability_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if ((e.Key >= System.Windows.Input.Key.D0 && e.Key <= System.Windows.Input.Key.D9 && (System.Windows.Input.Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Shift) == 0) ||
                (e.Key >= System.Windows.Input.Key.NumPad0 && e.Key <= System.Windows.Input.Key.NumPad9))
            {
                e.Handled = false;
            }
            else e.Handled = true;
        }

        private void EntityKey_Changed(object sender, SelectionChangedEventArgs e)
        {
            // Only the newly selected item counts; when nothing was added this is null.
            var selector = (e.AddedItems.Count > 0 ? e.AddedItems[0] as ClaveEntidad : null);
            // Forces Federal only for a real constituency or NAC key, not the placeholder, and
            // only while the scope combo is enabled. Setting the scope raises EntityAmbit_Changed,
            // which makes those keys selectable again.
            if (selector != null && 
                !string.IsNullOrEmpty(selector.Description) &&
                uxEntityAmbit.IsEnabled &&
                ClavesCircunscripcion.Contains(selector.Key))
            {
                uxEntityAmbit.SelectedValue = "Federal";
                return;
            }
        }

        private void EntityAmbit_Changed(object sender, SelectionChangedEventArgs e)
        {
            // SelectedValuePath is Content, so this is the chosen item's text: SELECCIONE, Local
            // or Federal.
            var ambito = sender != null ? (sender as ComboBox).SelectedValue as string : null;
            // The placeholder leaves key selectability as it was.
            if (ambito == null || ambito == "SELECCIONE") return;
            if (ambito == "Local")
            {
                // A constituency key that is already chosen is reset to the placeholder before
                // those keys are disabled. That reselection does not force Federal again because
                // the placeholder's description is empty.
                if (uxEntityKey.SelectedValue is string && ClavesCircunscripcion.Contains(uxEntityKey.SelectedValue as String))
                    uxEntityKey.SelectedIndex = 0;
                foreach (var item in ClavesEntidad)
                {
                    if (ClavesCircunscripcion.Contains(item.Key))
                        item.IsSelectable = false;
                }
            }
            else
            {
                // Federal makes the constituency keys selectable again.
                foreach (var item in ClavesEntidad)
                {
                    if (ClavesCircunscripcion.Contains(item.Key))
                        item.IsSelectable = true;
                }
            }
            
        }
    }
}
