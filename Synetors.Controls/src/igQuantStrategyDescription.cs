using System.Windows;
using System.Xaml;
using Synetors.Controls.Description;
