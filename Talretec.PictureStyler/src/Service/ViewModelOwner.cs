/*
 * Gives a view model its owner's size as a read-only WPF Size.
 */
using System.Windows;

namespace Talretec.PictureStyler.Service
{
    interface ViewModelOwner
    {
        Size OwnerSize { get; }
    }
}
