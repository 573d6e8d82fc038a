/*
 * A two-column header cell for a sortable list. Each column has a label and an image, and the
 * image shows a sort order arrow from the resource provider while that column is marked sorted. A
 * single tap recognizer on both stack layouts raises Col1Tapped or Col2Tapped, depending on which
 * layout was tapped. The cell only reports taps and never changes its own sort flags, so the
 * handler sets IsSorted and SortOrderDescending to update the images.
 */
using System;
using SmartClient.BusinessLogic;
using Xamarin.Forms;

namespace SmartClient.UI.Controls
{
	internal class TwoColHeaderViewCell : ViewCell
	{
		#region Private Fields

		private readonly Image col1Image;

		private readonly Label col1Label;

		private readonly Image col2Image;

		private readonly Label col2Label;

		private readonly StackLayout textStackLayout;
		private readonly StackLayout valueStackLayout;
		/// <summary>
		/// The sort flags only drive the column images; setting one through its property redraws
		/// that image.
		/// </summary>
		private bool col1IsSorted;

		private bool col1SortOrderDescending;

		private bool col2IsSorted;

		private bool col2SortOrderDescending;

		#endregion

		#region Public Delegates, Events

		public event EventHandler Col1Tapped;

		public event EventHandler Col2Tapped;

		#endregion

		#region Public Properties

		public bool Col1IsSorted
		{
			get
			{
				return col1IsSorted;
			}
			set
			{
				col1IsSorted = value;
				setCol1Image();
			}
		}

		public bool Col1SortOrderDescending
		{
			get
			{
				return col1SortOrderDescending;
			}
			// Changing the order on an unsorted column stores the flag but keeps the image empty
			// until the column is marked sorted.
			set
			{
				col1SortOrderDescending = value;
				setCol1Image();
			}
		}

		public string Col1Text
		{
			set
			{
				col1Label.Text = value;
			}
		}

		public bool Col2IsSorted
		{
			get
			{
				return col2IsSorted;
			}
			set
			{
				col2IsSorted = value;
				setCol2Image();
			}
		}

		public bool Col2SortOrderDescending
		{
			get
			{
				return col2SortOrderDescending;
			}
			set
			{
				col2SortOrderDescending = value;
				setCol2Image();
			}
		}

		public string Col2Text
		{
			set
			{
				col2Label.Text = value;
			}
		}

		public FontAttributes FontAttributes
		{
			set
			{
				col1Label.FontAttributes = value;
				col2Label.FontAttributes = value;
			}
		}

		public Color? Text1Color
		{
			set
			{
				ScreenHelper.SetTextColor(col1Label, value);
			}
		}

		public Color? Text2Color
		{
			set
			{
				ScreenHelper.SetTextColor(col2Label, value);
			}
		}

		#endregion

		#region Public Constructors

		public TwoColHeaderViewCell(NamedSize col1Size, NamedSize col2Size, bool isCellEnabled = false,
            Color? col1TextColor = null, Color? col2TextColor = null)
		{
			// The builder returns the two tappable stack layouts along with the labels and images,
			// so taps can be told apart by sender.
			View = GridCreator.GetGrid(col1Size, col2Size, out textStackLayout, out valueStackLayout, out col1Label, out col2Label, out col1Image, out col2Image);
            IsEnabled = isCellEnabled;
			Text1Color = col1TextColor;
			Text2Color = col2TextColor;
			// One recognizer serves both layouts, and the handler checks the sender to know which
			// column was tapped.
			var tapGestureRecognizer = new TapGestureRecognizer();
			tapGestureRecognizer.Tapped += onGestureRecognizerTapped;
			textStackLayout.GestureRecognizers.Add(tapGestureRecognizer);
			valueStackLayout.GestureRecognizers.Add(tapGestureRecognizer);
		}

		#endregion

		#region Private Methods

		private void setCol1Image()
		{
			// Sorted columns get an image chosen by the descending flag, while unsorted columns
			// have their image cleared so no arrow shows.
			if (Col1IsSorted)
			{
				col1Image.Source = RessourceProvider.Instance.GetOrderImage(Col1SortOrderDescending);
			}
			else
			{
				col1Image.Source = null;
			}
		}

		private void setCol2Image()
		{
			if (Col2IsSorted)
			{
				col2Image.Source = RessourceProvider.Instance.GetOrderImage(Col2SortOrderDescending);
			}
			else
			{
				col2Image.Source = null;
			}
		}

		private void onGestureRecognizerTapped(object sender, EventArgs e)
		{
			if (sender == textStackLayout)
			{
				// The cell is passed as sender with empty args, so handlers cannot tell the tapped
				// layout from the event alone and rely on which event fired.
				Col1Tapped?.Invoke(this, EventArgs.Empty);
			}
			else if (sender == valueStackLayout)
			{
				Col2Tapped?.Invoke(this, EventArgs.Empty);
			}
		}

		#endregion
	}
}
