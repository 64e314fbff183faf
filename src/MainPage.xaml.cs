/*
 * Keeps the tri-state group checkboxes of a Telerik RadGridView in step with the boolean
 * SelectProperty of each TestItem. The constructor subscribes to every item's PropertyChanged, so
 * a change to an item recomputes the checkbox of the innermost group row holding it: checked when
 * all its items are selected, unchecked when none are, indeterminate otherwise. Checking or
 * unchecking a group checkbox pushes the value down to child group rows and leaf items, then sets
 * the parent group's checkbox from its children. Rows are found by walking the visual tree with
 * ChildrenOfType and ParentOfType.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SilverlightApplication24
{
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();
            // Handlers are attached before the items are bound, so every later change to an item
            // reaches item_PropertyChanged.
            var items = TestItem.Generate(10);
            foreach (var item in items)
                item.PropertyChanged += item_PropertyChanged;
            testGrid.ItemsSource = items;
        }

        /// <summary>
        /// Runs for any property change on any item, not only SelectProperty.
        /// </summary>
        void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            int totalCheckedItems = 0;
            int totalUncheckedItems = 0;

            // Only leaf groups, those without subgroups, hold items directly, so only their rows
            // can contain the sender.
            var groupedRows = (from lgr in testGrid.ChildrenOfType<GridViewGroupRow>() where lgr.Group.Subgroups.Count == 0 select lgr);

            foreach (GridViewGroupRow lgr in groupedRows)
            {
                if (lgr.Items.Contains(sender))
                {
                    foreach (var item in lgr.Items)
                    {
                        if ((item as TestItem).SelectProperty)
                            totalCheckedItems++;
                        else
                            totalUncheckedItems++;
                    }

                    // Example: a leaf group of 3 items with 2 selected gives counts 2 and 1;
                    // neither equals 3, so the checkbox is set to null, the indeterminate state.
                    if (totalCheckedItems == lgr.Items.Count)
                        testGrid.ChildrenOfType<GridViewGroupRow>().First(s => s == lgr).ChildrenOfType<CheckBox>().First().IsChecked = true;
                    else if (totalUncheckedItems == lgr.Items.Count)
                        testGrid.ChildrenOfType<GridViewGroupRow>().First(s => s == lgr).ChildrenOfType<CheckBox>().First().IsChecked = false;
                    else
                        testGrid.ChildrenOfType<GridViewGroupRow>().First(s => s == lgr).ChildrenOfType<CheckBox>().First().IsChecked = null;
                }
            }
        }

        /// <summary>
        /// Pushes the checked state down the group tree, then rebalances the parent group's
        /// checkbox.
        /// </summary>
        private void SelectionCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            GridViewGroupRow checkedRow = (sender as CheckBox).ParentOfType<GridViewGroupRow>();

            // These are the direct child group rows of the row whose checkbox was checked.
            var groupRows = (from s in (sender as CheckBox).ParentOfType<RadGridView>().ChildrenOfType<GridViewGroupRow>() where s.Group.ParentGroup == checkedRow.Group select s);

            if (groupRows.Count() != 0)
            {
                foreach (var groupRow in groupRows)
                {
                    // The IsThreeState filter picks the group's selection checkbox rather than
                    // another CheckBox in the row; moving it to true raises its Checked event,
                    // which can repeat this handler one level deeper.
                    groupRow.ChildrenOfType<CheckBox>().Where(chb => chb.IsThreeState).First().IsChecked = true;

                    // Only leaf subgroups carry items, so only their items are selected here.
                    if (groupRow.Group.Subgroups.Count == 0)
                    {
                        foreach (var item in groupRow.Group.Items)
                        {
                            TestItem testItem = item as TestItem;
                            testItem.SelectProperty = true;
                        }
                    }
                }
            }
            else
            {
                // No child group rows means the checked row is itself a leaf group, so its own
                // items are selected.
                foreach (var item in checkedRow.Group.Items)
                {
                    TestItem testItem = item as TestItem;
                    testItem.SelectProperty = true;
                }
            }

            // The checked row is among its siblings, since it shares their parent group.
            var siblings = (from s in (sender as CheckBox).ParentOfType<RadGridView>().ChildrenOfType<GridViewGroupRow>() where s.Group.ParentGroup == checkedRow.Group.ParentGroup select s);

            // Level 0 rows are top-level groups, which have no parent row to update.
            if (siblings.First().Level != 0)
            {
                // Example: with 3 siblings of which 2 are checked, the counts 2 and 3 differ, so
                // the parent checkbox becomes indeterminate.
                if (siblings.Where(s => s.ChildrenOfType<CheckBox>().First().IsChecked == true).Count() == siblings.Count())
                {
                    testGrid.ChildrenOfType<GridViewGroupRow>().Where(s => s.Group == siblings.First().Group.ParentGroup).First().ChildrenOfType<CheckBox>().Where(chb => chb.IsThreeState).First().IsChecked = true;
                }
                else
                {
                    testGrid.ChildrenOfType<GridViewGroupRow>().Where(s => s.Group == siblings.First().Group.ParentGroup).First().ChildrenOfType<CheckBox>().Where(chb => chb.IsThreeState).First().IsChecked = null;
                }
            }
        }

        /// <summary>
        /// Mirrors SelectionCheckBox_Checked, clearing selection instead of setting it.
        /// </summary>
        private void SelectionCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            GridViewGroupRow checkedRow = (sender as CheckBox).ParentOfType<GridViewGroupRow>();

            var groupRows = (from s in (sender as CheckBox).ParentOfType<RadGridView>().ChildrenOfType<GridViewGroupRow>() where s.Group.ParentGroup == checkedRow.Group select s);

            if (groupRows.Count() != 0)
            {
                foreach (var groupRow in groupRows)
                {
                    groupRow.ChildrenOfType<CheckBox>().Where(chb => chb.IsThreeState).First().IsChecked = false;

                    if (groupRow.Group.Subgroups.Count == 0)
                    {
                        foreach (var item in groupRow.Group.Items)
                        {
                            TestItem testItem = item as TestItem;
                            testItem.SelectProperty = false;
                        }
                    }
                }
            }
            else
            {
                foreach (var item in checkedRow.Group.Items)
                {
                    TestItem testItem = item as TestItem;
                    testItem.SelectProperty = false;
                }
            }

            var siblings = (from s in (sender as CheckBox).ParentOfType<RadGridView>().ChildrenOfType<GridViewGroupRow>() where s.Group.ParentGroup == checkedRow.Group.ParentGroup select s);
               
            if (siblings.First().Level != 0 )
            {
                //All siblings are unchecked
                if (siblings.Where(s => s.ChildrenOfType<CheckBox>().First().IsChecked == false).Count() == siblings.Count())
                {
                    testGrid.ChildrenOfType<GridViewGroupRow>().Where(s => s.Group == siblings.First().Group.ParentGroup).First().ChildrenOfType<CheckBox>().Where(chb => chb.IsThreeState).First().IsChecked = false;
                }
                else
                {
                    testGrid.ChildrenOfType<GridViewGroupRow>().Where(s => s.Group == siblings.First().Group.ParentGroup).First().ChildrenOfType<CheckBox>().Where(chb => chb.IsThreeState).First().IsChecked = null;
                }
            }
        }
    }
}
