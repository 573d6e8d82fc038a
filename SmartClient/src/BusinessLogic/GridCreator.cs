/*
 * Builds single-row Xamarin.Forms grids that lay out form rows such as caption and value labels, a
 * numeric entry, switches, a button, or label-and-image pairs. Each public GetGrid overload
 * creates its controls, places them left to right in row 0, applies a shared padding, and hands
 * the controls back through out parameters so the caller can fill in text, images or handlers
 * afterwards. Some overloads take controls the caller already holds, for example labels from an
 * earlier call, and add a further column beside them. Column widths come from the private helpers:
 * equal star shares, content-sized auto columns, or caller-supplied star factors.
 */
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using SmartClient.DomainItems;
using SmartClient.UI;
using SmartClient.UI.Controls;

namespace SmartClient.BusinessLogic
{
    public static class GridCreator
    {
        /// <summary>
        /// Four equal columns, each a quarter of the width, holding the given texts. Each label's
        /// font size is resolved from its own NamedSize for the Label type, so the columns can
        /// differ in size. The labels also come back through out parameters so their text can be
        /// changed later.
        /// </summary>
        public static View GetGrid(string col1, string col2, string col3, string col4, NamedSize col1Size, NamedSize col2Size, NamedSize col3Size, NamedSize col4Size, out Label col1Label, out Label col2Label, out Label col3Label, out Label col4Label)
        {
            // getGridDefinition(4) turns into the star factors {1, 1, 1, 1}, which gives four
            // equal columns in one star-height row.
            var grid = getGridDefinition(4);
            col1Label = new Label
            {
                Text = col1,
                VerticalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(col1Size, typeof(Label))
            };
            col2Label = new Label
            {
                Text = col2,
                VerticalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(col2Size, typeof(Label))
            };
            col3Label = new Label
            {
                Text = col3,
                VerticalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(col3Size, typeof(Label))
            };
            col4Label = new Label
            {
                Text = col4,
                VerticalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(col4Size, typeof(Label))
            };

            // Children.Add takes the column index before the row index, so the labels fill columns
            // 0 to 3 of the only row.
            grid.Children.Add(col1Label, 0, 0);
            grid.Children.Add(col2Label, 1, 0);
            grid.Children.Add(col3Label, 2, 0);
            grid.Children.Add(col4Label, 3, 0);

            // The padding is worked out again on each call from the screen and device, rather than
            // read from a stored value.
            grid.Padding = getGridPadding();

            return grid;
        }

        /// <summary>
        /// One full-width column holding a button with no text. The caller sets its content and
        /// handlers through the returned reference.
        /// </summary>
        public static View GetGrid(out Button button)
        {
            var grid = getGridDefinition(1);

            button = new Button
            {
                VerticalOptions = LayoutOptions.Center
            };

            grid.Children.Add(button, 0, 0);

            grid.Padding = getGridPadding();

            return grid;
        }

        /// <summary>
        /// Two equal halves with empty caption and value labels, each sized from its own NamedSize.
        /// The caller sets the text afterwards.
        /// </summary>
        public static View GetGrid(NamedSize col1Size, NamedSize col2Size, out Label textLabel, out Label valueLabel)
        {
            var grid = getGridDefinition(2);
            textLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(col1Size, typeof(Label))
            };
            valueLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(col2Size, typeof(Label))
            };

            grid.Children.Add(textLabel, 0, 0);
            grid.Children.Add(valueLabel, 1, 0);

            grid.Padding = getGridPadding();

            return grid;
        }

        /// <summary>
        /// Same two-column layout with a numeric-keyboard Entry in the right column. Its font size
        /// is looked up for the Label type.
        /// </summary>
        public static View GetGrid(NamedSize col1Size, NamedSize col2Size, out Label textLabel, out Entry valueEntry)
        {
            var grid = getGridDefinition(2);
            textLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(col1Size, typeof(Label))
            };
            valueEntry = new Entry
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(col2Size, typeof(Label)),
                Keyboard = Keyboard.Numeric
            };

            grid.Children.Add(textLabel, 0, 0);
            grid.Children.Add(valueEntry, 1, 0);

            grid.Padding = getGridPadding();

            return grid;
        }

        /// <summary>
        /// Reuses textLabel and valueLabel made by the caller and adds a new label in a third
        /// column. The factors {2, 1, 1} sum to 4, so the first column gets 2/4 of the width and
        /// the other two get 1/4 each.
        /// </summary>
        public static View GetGrid(NamedSize col2And3Size, Label textLabel, Label valueLabel, out Label actualLabel)
        {
            var grid = getGridDefinitionStarFactor(new List<double> { 2, 1, 1 });

            actualLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(col2And3Size, typeof(Label))
            };

            grid.Children.Add(textLabel, 0, 0);
            grid.Children.Add(valueLabel, 1, 0);
            grid.Children.Add(actualLabel, 2, 0);

            grid.Padding = getGridPadding();
            return grid;
        }

        /// <summary>
        /// Two columns split by the caller's star factors. For example, 3 and 1 give the caption
        /// 75% and the value 25% of the width.
        /// </summary>
        public static View GetGrid(NamedSize col1Size, NamedSize col2Size, double col1StarFactor, double col2StarFactor, out Label textLabel, out Label valueLabel)
        {
            var grid = getGridDefinitionStarFactor(new List<double> { col1StarFactor, col2StarFactor });
            textLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(col1Size, typeof(Label))
            };
            valueLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(col2Size, typeof(Label))
            };

            grid.Children.Add(textLabel, 0, 0);
            grid.Children.Add(valueLabel, 1, 0);

            grid.Padding = getGridPadding();

            return grid;
        }

        /// <summary>
        /// Same as the label/label overload with star factors, but the right column holds a numeric
        /// Entry whose font size is resolved for the Entry type.
        /// </summary>
        public static View GetGrid(NamedSize col1Size, NamedSize col2Size, double col1StarFactor, double col2StarFactor, out Label textLabel, out Entry valueEntry)
        {
            var grid = getGridDefinitionStarFactor(new List<double> { col1StarFactor, col2StarFactor });
            textLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(col1Size, typeof(Label))
            };
            valueEntry = new Entry
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(col2Size, typeof(Entry)),
                Keyboard = Keyboard.Numeric
            };

            grid.Children.Add(textLabel, 0, 0);
            grid.Children.Add(valueEntry, 1, 0);

            grid.Padding = getGridPadding();

            return grid;
        }

        /// <summary>
        /// One content-sized column per text, filled with start-aligned labels built by getLabels.
        /// An empty list gives a grid with no columns and no labels.
        /// </summary>
        public static Grid GetGrid(List<string> colTexts, NamedSize colSize, FontAttributes fontAttributes, out List<Label> labels)
        {
            // Auto columns are as wide as their content, so long texts push the columns that
            // follow further right instead of sharing out a fixed width.
            var grid = getGridDefinitionColAuto(colTexts.Count);

            labels = getLabels(colTexts, colSize, fontAttributes, LayoutOptions.Start, TextAlignment.Start);

            for (var i = 0; i < labels.Count; i++)
            {
                grid.Children.Add(labels[i], i, 0);
            }

            grid.Padding = getGridPadding();

            return grid;
        }

        /// <summary>
        /// Header-style row: texts are centred inside their labels and columns take the given star
        /// factors. rowAuto and firstColAuto are passed on to shape the row height and the first
        /// column. Label i goes into column i, so text i lines up with star factor i.
        /// </summary>
        public static Grid GetGrid(List<string> colTexts, List<double> colStarFactors, NamedSize colSize, FontAttributes fontAttributes, bool rowAuto, bool firstColAuto, LayoutOptions horizontalOptions, out List<Label> labels, bool alwaysLight = false)
        {
            var grid = getGridDefinitionStarFactor(colStarFactors, rowAuto, firstColAuto);

            labels = getLabels(colTexts, colSize, fontAttributes, horizontalOptions, TextAlignment.Center);

            for (var i = 0; i < labels.Count; i++)
            {
                grid.Children.Add(labels[i], i, 0);
            }

            grid.Padding = getGridPadding();

            // With alwaysLight set, every label and the grid itself get the fixed light text and
            // background colours from App, whatever colours they would otherwise use.
            if (alwaysLight)
            {
                foreach (var label in labels)
                {
                    label.TextColor = App.LightTextColor;
                    label.BackgroundColor = App.LightBackgroundColor;
                }

                grid.BackgroundColor = App.LightBackgroundColor;
            }

            return grid;
        }

        /// <summary>
        /// A caption and a switch split by star factors that default to 1:1, so each gets half the
        /// width unless the caller passes other values.
        /// </summary>
        public static View GetGrid(NamedSize col1Size, out Label col1Label, out CustomSwitch col2Switch, double captionStarFactor = 1, double switchStarFactor = 1)
        {
            var grid = getGridDefinitionStarFactor(new List<double> { captionStarFactor, switchStarFactor });

            col2Switch = new CustomSwitch
            {
                VerticalOptions = LayoutOptions.Center
            };
            col1Label = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(col1Size, typeof(Label))
            };

            grid.Children.Add(col1Label, 0, 0);
            grid.Children.Add(col2Switch, 1, 0);

            grid.Padding = getGridPadding();

            return grid;
        }

        /// <summary>
        /// Three columns: a caption and two switches. Both switch columns share switchStarFactor,
        /// so with 2 and 1 the widths are 2/4, 1/4 and 1/4. The same horizontalOptions are applied
        /// to all three controls.
        /// </summary>
        public static Grid GetGrid(NamedSize col1Size, double labelStarFactor, double switchStarFactor, LayoutOptions horizontalOptions, out Label col1Label, out CustomSwitch col2Switch, out CustomSwitch col3Switch)
        {
            var grid = getGridDefinitionStarFactor(new List<double> { labelStarFactor, switchStarFactor, switchStarFactor });

            col3Switch = new CustomSwitch
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = horizontalOptions
            };
            col2Switch = new CustomSwitch
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = horizontalOptions
            };
            col1Label = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(col1Size, typeof(Label)),
                HorizontalOptions = horizontalOptions
            };

            grid.Children.Add(col1Label, 0, 0);
            grid.Children.Add(col2Switch, 1, 0);
            grid.Children.Add(col3Switch, 2, 0);

            grid.Padding = getGridPadding();

            return grid;
        }

        /// <summary>
        /// Reuses the caller's label and switch in the first two columns and adds a new label in
        /// the third, using the fixed {2, 1, 1} split (half, quarter, quarter).
        /// </summary>
        public static View GetGrid(NamedSize actualSize, Label col1Label, CustomSwitch col2Switch, out Label actualLabel)
        {
            var grid = getGridDefinitionStarFactor(new List<double> { 2, 1, 1 });

            actualLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(actualSize, typeof(Label))
            };

            grid.Children.Add(col1Label, 0, 0);
            grid.Children.Add(col2Switch, 1, 0);
            grid.Children.Add(actualLabel, 2, 0);

            grid.Padding = getGridPadding();
            return grid;
        }

        /// <summary>
        /// Two equal halves with a caption and a numeric Entry. No font size is set on the Entry,
        /// so it keeps the default size.
        /// </summary>
        public static View GetGrid(NamedSize col1Size, out Label col1Label, out Entry col2Entry)
        {
            var grid = getGridDefinition(2);

            col2Entry = new Entry
            {
                VerticalOptions = LayoutOptions.Center,
                Keyboard = Keyboard.Numeric
            };
            col1Label = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(col1Size, typeof(Label))
            };

            grid.Children.Add(col1Label, 0, 0);
            grid.Children.Add(col2Entry, 1, 0);

            grid.Padding = getGridPadding();

            return grid;
        }

        /// <summary>
        /// Each half holds a horizontal StackLayout with a label followed by an image. The images
        /// have no source here, and both stack layouts are returned so the caller can change their
        /// contents.
        /// </summary>
        public static View GetGrid(NamedSize col1Size, NamedSize col2Size, out StackLayout textStackLayout, out StackLayout valueStackLayout, out Label textLabel, out Label valueLabel, out Image textImage, out Image valueImage)
        {
            var grid = getGridDefinition(2);
            textLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(col1Size, typeof(Label))
            };
            valueLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(col2Size, typeof(Label))
            };
            textImage = new Image();
            valueImage = new Image();

            textStackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            valueStackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };

            textStackLayout.Children.Add(textLabel);
            textStackLayout.Children.Add(textImage);

            valueStackLayout.Children.Add(valueLabel);
            valueStackLayout.Children.Add(valueImage);

            grid.Children.Add(textStackLayout, 0, 0);
            grid.Children.Add(valueStackLayout, 1, 0);

            grid.Padding = getGridPadding();

            return grid;
        }

        /// <summary>
        /// Left cell shows a small caption. Right cell shows a status image followed by a medium
        /// value label in a horizontal stack, so the icon sits just before the text. Font sizes are
        /// fixed here instead of being taken as parameters.
        /// </summary>
        public static View GetStatusIconAndNameGrid(out Label textLabel, out Image statusImage, out Label valueLabel)
        {
            var grid = getGridDefinition(2);
            textLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
            };
            statusImage = new Image
            {
                Aspect = Aspect.AspectFit,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            valueLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
            };

            var stackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };

            stackLayout.Children.Add(statusImage);
            stackLayout.Children.Add(valueLabel);

            grid.Children.Add(textLabel, 0, 0);
            grid.Children.Add(stackLayout, 1, 0);

            grid.Padding = getGridPadding();

            return grid;
        }
        #region private
        /// <summary>
        /// Equal-width columns, built by passing a list of columnsCount copies of 1.0 to the
        /// star-factor helper. For example, 2 gives {1.0, 1.0}, two halves.
        /// </summary>
        private static Grid getGridDefinition(int columnsCount)
        {
            return getGridDefinitionStarFactor(Enumerable.Repeat(1.0, columnsCount).ToList());
        }

        /// <summary>
        /// One row of star height plus columnsCount auto-width columns. A count of 0 adds no
        /// columns.
        /// </summary>
        private static Grid getGridDefinitionColAuto(int columnsCount)
        {
            var grid = new Grid();

            grid.RowDefinitions.Add(new RowDefinition
            {
                Height = new GridLength(1, GridUnitType.Star)
            });

            for (var i = 0; i < columnsCount; i++)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition
                {
                    Width = new GridLength(1, GridUnitType.Auto)
                });
            }

            return grid;
        }

        /// <summary>
        /// One row, auto height when rowAuto is set and star height otherwise, plus one column per
        /// factor. Each factor becomes a star width, so a column's share of the width is its factor
        /// divided by the sum of all factors.
        /// </summary>
        private static Grid getGridDefinitionStarFactor(List<double> starFactors, bool rowAuto = false, bool firstColAuto = false)
        {
            var grid = new Grid();

            grid.RowDefinitions.Add(new RowDefinition
            {
                Height = new GridLength(1, rowAuto ? GridUnitType.Auto : GridUnitType.Star)
            });

            for (var i = 0; i < starFactors.Count; i++)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition
                {
                    Width = new GridLength(starFactors[i], i == 0 & firstColAuto ? GridUnitType.Auto : GridUnitType.Star)
                });
            }

            return grid;
        }

        /// <summary>
        /// Starts from the padding given by ScreenHelper and adds extra vertical space depending on
        /// the platform. Thickness is a struct, so the changes apply only to this local copy.
        /// </summary>
        private static Thickness getGridPadding()
        {
            var thickness = ScreenHelper.GetPadding();

            // Android adds 2 to the top and bottom and iOS adds 8. For example, a top of 5 becomes
            // 7 on Android and 13 on iOS. Any other platform keeps the padding unchanged.
            if (Helper.CurrentDevice == CurrentDevice.Android)
            {
                thickness.Top += 2;
                thickness.Bottom += 2;
            }
            else if (Helper.CurrentDevice == CurrentDevice.iOS)
            {
                thickness.Top += 8;
                thickness.Bottom += 8;
            }

            return thickness;
        }

        /// <summary>
        /// One label per text, in list order, all sharing the same font size, attributes, alignment
        /// and options. Word wrapping lets long texts take several lines instead of being cut off.
        /// An empty list returns an empty list.
        /// </summary>
        private static List<Label> getLabels(List<string> colTexts, NamedSize colSize, FontAttributes fontAttributes, LayoutOptions horizontalOptions, TextAlignment horizontalTextAlignment)
        {
            var labels = new List<Label>();

            for (var i = 0; i < colTexts.Count; i++)
            {
                var display = new Label
                {
                    Text = colTexts[i],
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = horizontalOptions,
                    HorizontalTextAlignment = horizontalTextAlignment,
                    FontSize = Device.GetNamedSize(colSize, typeof(Label)),
                    FontAttributes = fontAttributes,
                    LineBreakMode = LineBreakMode.WordWrap
                };

                labels.Add(display);
            }

            return labels;
        }
        #endregion
    }
}
