using System.Collections.Concurrent;
using System.Windows.Threading;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using Synetors.Collections;
using Synetors.Collections.Services;
