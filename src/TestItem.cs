/*
 * Builds sample rows with fixed text and a selection flag, and only that flag notifies bound
 * listeners when it is set.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;


namespace SilverlightApplication24
{
    public class TestItem : INotifyPropertyChanged
    {

        private bool selectValue;

        public bool SelectProperty
        {
            get { return selectValue; }
            set {
                selectValue = value;
                // Raised on every assignment, even when the new value equals the old one.
                OnPropertyChanged("SelectProperty");
            }
        }

        public string SubProperty1 { get; set; }

        public string SubProperty2 { get; set; }

        public string MainProperty { get; set; }

        public TestItem(int val1, int val2)
        {
           
            MainProperty = "Const";   
            SubProperty1 = string.Format("Val_{0}", val1);
            SubProperty2 = string.Format("Val_{0}", val2);

            // Goes through the setter, so PropertyChanged fires here, but no handler can be
            // attached yet.
            SelectProperty = false;
        }


        public static ObservableCollection<TestItem> Generate(int count)
        {
            ObservableCollection<TestItem> result = new ObservableCollection<TestItem>();             
            Random rnd = new Random();
            
            for (int i = 0; i < count; i++)
            {
                // Next(1, 3) excludes its upper bound, so each sub property is "Val_1" or "Val_2";
                // a count of zero or less returns an empty collection.
                result.Add(new TestItem(rnd.Next(1, 3), rnd.Next(1, 3)));
            }
            return result;
        }


        public event PropertyChangedEventHandler PropertyChanged;

        void OnPropertyChanged( string info )
        { 
            // Skips raising when no handler is subscribed.
            if( PropertyChanged != null )
                PropertyChanged( this , new PropertyChangedEventArgs( info ) );
        }


    }
}
