using System.Windows;
using Talretec.Frame.Manager;
using Talretec.Frame.Utility;

namespace Talretec.Frame.UxXmlLoader
{
}
