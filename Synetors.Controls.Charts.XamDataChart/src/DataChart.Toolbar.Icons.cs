/*
 * Holds SVG markup for chart toolbar buttons and for three field-type entries as string constants,
 * each paired with a short key constant, and adds them to SvgIconRegistry.Instance under one
 * collection name, ChartToolbarIcons. Register is the only method: it checks a static flag, makes
 * one AddSvgPathString call per key, then sets the flag. Later calls in the same application
 * domain therefore return at once. The registry receives these entries only through Register's
 * calls, so it must run before they are present there. The constants are compile-time values and
 * can be read without calling Register.
 */
namespace Synetors.Controls.Charts
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Automation.Peers;
    using System.Windows.Media.Animation;
    using Microsoft.Win32;

    using System.Resources;
    using System.Windows.Resources;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// A container for the Icons used in the DataChart toolbar.
    /// </summary>
    [DontObfuscate]
    internal class DataChartToolbarIcons
    {
        #region Fields

        /// <summary>
        /// Ensure that we do not re-register during the lifetime of the application domain.
        /// </summary>
        private static bool _isRegistered = false;

        #region Icon Names and Paths

        /// <summary>The collection name for DataChart.Toolbar icons.</summary>
        public const string IconCollectionName = "ChartToolbarIcons";

        /// <summary>The icon name for reset toolbar icon.</summary>
        public const string ResetIconName = "reset";

        /// <summary>The path for reset toolbar button icon.</summary>
        public const string ResetIcon = "\r\n<svg width=\"24\" height=\"24\" viewBox=\"0 0 24 24\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\">\r\n<path d=\"M13.6452 5.6879C10.9802 4.9999 8.03817 5.8529 6.17017 8.1159C3.60117 11.2309 4.04417 15.8389 7.16017 18.4079C10.2752 20.9779 14.8832 20.5349 17.4532 17.4199C18.4412 16.2209 18.9842 14.8009 19.0992 13.3609\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M10.4802 8.7084L13.6942 5.5634L10.5482 2.3494\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n</svg>";

        /// <summary>The icon name for zoom in toolbar icon.</summary>
        public const string ZoomInIconName = "zoomin";

        /// <summary>The path for zoom in toolbar button icon.</summary>
        public const string ZoomInIcon = "\r\n<svg width=\"24\" height=\"25\" viewBox=\"0 0 24 25\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\">\r\n<path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M14.5982 16.2882C17.2245 13.662 17.2245 9.40403 14.5982 6.77781C11.972 4.15158 7.71406 4.15158 5.08783 6.77781C2.46161 9.40403 2.46161 13.662 5.08783 16.2882C7.71406 18.9144 11.972 18.9144 14.5982 16.2882Z\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M13.8992 17.2672L17.3956 20.7637L13.8992 17.2672Z\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M5.84326 11.533H13.8433\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M9.84326 15.533V7.53302\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n</svg>";

        /// <summary>The icon name for zoom out toolbar icon.</summary>
        public const string ZoomOutIconName = "zoomout";

        /// <summary>The path for zoom out toolbar button icon.</summary>
        public const string ZoomOutIcon = "\r\n<svg width=\"24\" height=\"25\" viewBox=\"0 0 24 25\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\">\r\n<path d=\"M5.72485 11.0257H13.7249\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M14.4801 15.7809C17.1063 13.1546 17.1063 8.89668 14.4801 6.27045C11.8539 3.64422 7.5959 3.64422 4.96967 6.27045C2.34344 8.89668 2.34344 13.1546 4.96967 15.7809C7.5959 18.4071 11.8539 18.4071 14.4801 15.7809Z\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M13.7808 16.7599L17.2772 20.2563L13.7808 16.7599Z\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n</svg>";

        /// <summary>The icon name for analyze toolbar button icon.</summary>
        public const string AnalyzeIconName = "analyze";

        /// <summary>The path for analyze toolbar button icon.</summary>
        public const string AnalyzeIcon = "\r\n<svg width=\"24\" height=\"25\" viewBox=\"0 0 24 25\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\">\r\n<path d=\"M20.4943 21.3127H3.49426V3.31273\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M6.50024 21.0119V16.4555H10.5097V21.0119H6.50024Z\" stroke-miterlimit=\"10\" stroke-linejoin=\"round\"/>\r\n<path d=\"M4.01054 15.436L9.69515 10.8946L14.1711 14.2925L20.1173 7.95422\" stroke=\"#6988FF\" stroke-width=\"2\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M12.5097 21L12.5096 16.0685M16.5124 20.917V14.9545M16.4978 7.98221V4.50589L12.5097 4.50589V10.0461\" stroke-miterlimit=\"10\" stroke-linejoin=\"round\"/>\r\n</svg>";

        /// <summary>The icon name for copy toolbar button icon.</summary>
        public const string CopyIconName = "copy";

        /// <summary>The path for copy toolbar button icon.</summary>
        public const string CopyIcon = "\r\n<svg width=\"24\" height=\"24\" viewBox=\"0 0 24 24\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\">\r\n<path d=\"M8.5 16.375H5V4.125H15.5V7.625\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M8.5 7.625H19V19.875H8.5V7.625Z\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n</svg>";

        /// <summary>The icon name for copy image toolbar button icon.</summary>
        public const string CopyImageIconName = "copy-image";

        /// <summary>The path for copy image toolbar button icon.</summary>
        public const string CopyImageIcon = "\r\n<svg width=\"28\" height=\"28\" viewBox=\"0 0 28 28\" stroke=\"none\" xmlns=\"http://www.w3.org/2000/svg\">\r\n<path d=\"M6.73151 6.88049H21.2685C21.6663 6.88049 22.0479 7.03853 22.3292 7.31983C22.6105 7.60114 22.7685 7.98267 22.7685 8.38049V19.6195C22.7685 20.0173 22.6105 20.3988 22.3292 20.6802C22.0479 20.9615 21.6663 21.1195 21.2685 21.1195H6.73151C6.33368 21.1195 5.95215 20.9615 5.67085 20.6802C5.38954 20.3988 5.23151 20.0173 5.23151 19.6195V8.38049C5.23151 7.98267 5.38954 7.60114 5.67085 7.31983C5.95215 7.03853 6.33368 6.88049 6.73151 6.88049ZM21.2685 20.1195C21.4011 20.1195 21.5283 20.0668 21.6221 19.973C21.7158 19.8793 21.7685 19.7521 21.7685 19.6195V8.38049C21.7685 8.24788 21.7158 8.12071 21.6221 8.02694C21.5283 7.93317 21.4011 7.88049 21.2685 7.88049H6.73151C6.5989 7.88049 6.47172 7.93317 6.37795 8.02694C6.28418 8.12071 6.23151 8.24788 6.23151 8.38049V19.6195C6.23151 19.7521 6.28418 19.8793 6.37795 19.973C6.47172 20.0668 6.5989 20.1195 6.73151 20.1195H21.2685Z\"/>\r\n<path d=\"M6.2695 20.7595C6.13715 20.7595 6.01021 20.707 5.9165 20.6135C5.82277 20.5198 5.77011 20.3926 5.77011 20.26C5.77011 20.1274 5.82277 20.0003 5.9165 19.9065L9.0165 16.7935C9.14587 16.6589 9.32246 16.5798 9.50903 16.5729C9.69559 16.566 9.87755 16.6318 10.0165 16.7565L11.0165 17.6425L15.2505 13.7495C15.3213 13.6846 15.4043 13.6344 15.4947 13.602C15.5852 13.5695 15.6811 13.5555 15.7771 13.5606C15.873 13.5657 15.9669 13.5899 16.0534 13.6318C16.1398 13.6737 16.217 13.7324 16.2805 13.8045L21.9015 19.9195C21.9913 20.0171 22.0386 20.1464 22.0331 20.2789C22.0275 20.4114 21.9696 20.5362 21.872 20.626C21.7744 20.7158 21.6451 20.7631 21.5126 20.7576C21.3801 20.7521 21.2553 20.6941 21.1655 20.5965L15.7225 14.6745L11.5005 18.5505C11.3692 18.6718 11.1975 18.7399 11.0187 18.7415C10.84 18.7432 10.6671 18.6783 10.5335 18.5595L9.5405 17.6815L6.6235 20.6145C6.52939 20.7079 6.40206 20.76 6.2695 20.7595Z\"/>\r\n<path d=\"M11.7445 14.5025C11.0078 14.4961 10.3037 14.1977 9.78681 13.6728C9.26991 13.1478 8.98243 12.4392 8.98749 11.7025C8.98243 10.9658 9.26991 10.2571 9.78681 9.73217C10.3037 9.20721 11.0078 8.90881 11.7445 8.90247C12.481 8.90907 13.1848 9.20759 13.7015 9.73252C14.2182 10.2575 14.5056 10.9659 14.5005 11.7025C14.5058 12.4391 14.2186 13.1477 13.7018 13.6727C13.1851 14.1977 12.4811 14.4961 11.7445 14.5025ZM11.7445 9.90247C11.2729 9.90853 10.823 10.1015 10.4936 10.439C10.1642 10.7765 9.98215 11.2309 9.98749 11.7025C9.98215 12.174 10.1642 12.6285 10.4936 12.966C10.823 13.3034 11.2729 13.4964 11.7445 13.5025C12.216 13.4964 12.6658 13.3034 12.995 12.9659C13.3243 12.6284 13.5061 12.174 13.5005 11.7025C13.5058 11.2311 13.3239 10.7768 12.9947 10.4393C12.6655 10.1019 12.2159 9.90879 11.7445 9.90247Z\"/>\r\n</svg>";

        /// <summary>The icon name for create annotation toolbar button icon.</summary>
        public const string AnnotationCreateIconName = "create-annotation";

        /// <summary>The path for create annotation toolbar button icon.</summary>
        public const string AnnotationCreateIcon = "\r\n<svg width=\"24\" height=\"24\" viewBox=\"0 0 24 24\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\">\r\n<path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M20.0243 7.91344L16.1994 5.79328L17.5186 3.41422C17.7854 2.93321 18.3965 2.7621 18.8695 3.02419L20.9584 4.18171C21.4377 4.44731 21.6053 5.06123 21.3433 5.53378L20.0243 7.91344Z\" stroke=\"#2E2E30\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M20.0243 7.91337L16.1994 5.79321L9.82522 17.2939L9.80373 20.8511C9.8004 21.4035 10.1811 21.6086 10.6431 21.3162L13.6499 19.4132L20.0243 7.91337Z\" stroke=\"#2E2E30\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M8.63835 21.5253C8.63835 21.5253 3.0379 22.0969 3.0379 18.027C3.0379 13.957 9.1321 14.3081 9.99456 11.1136C10.857 7.91915 7.85097 6.4585 7.85097 6.4585\" stroke=\"#2E2E30\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n</svg>";


        /// <summary>The icon name for delete annotation toolbar button icon.</summary>
        public const string AnnotationDeleteIconName = "delete-annotation";

        /// <summary>The path for delete annotation toolbar button icon.</summary>
        public const string AnnotationDeleteIcon = "\r\n<svg width=\"24\" height=\"24\" viewBox=\"0 0 24 24\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\">\r\n<path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M19.4037 7.5293L15.5789 5.40915L16.8981 3.03009C17.1648 2.54908 17.7759 2.37797 18.2489 2.64006L20.3378 3.79757C20.8171 4.06317 20.9847 4.6771 20.7228 5.14964L19.4037 7.5293Z\" stroke=\"#8A8B90\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M10.0225 20.9321C9.56053 21.2245 9.17979 21.0194 9.18313 20.467L9.20462 16.9098L11.0216 13.783M16.6828 12.2341L19.4037 7.52931L15.5788 5.40915L13.1045 9.93763\" stroke=\"#8A8B90\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M7.01768 21.1411C7.01768 21.1411 1.41724 21.7128 1.41724 17.6428C1.41724 13.5728 7.51144 13.9239 8.3739 10.7295C9.23636 7.53501 6.2303 6.07436 6.2303 6.07436\" stroke=\"#8A8B90\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M12.2361 21.0575L21.2529 12.0407\" stroke=\"#EF5451\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M21.2529 21.0575L12.2361 12.0407\" stroke=\"#EF5451\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n</svg>";



        /// <summary>The icon name for reset annotations toolbar button icon.</summary>
        public const string AnnotationResetIconName = "reset-annotation";

        /// <summary>The path for reset annotations toolbar button icon.</summary>
        public const string AnnotationResetIcon = "\r\n<svg width=\"24\" height=\"24\" viewBox=\"0 0 24 24\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\">\r\n<path fill-rule=\"evenodd\" clip-rule=\"evenodd\" stroke=\"#ff0000\" stroke-linecap=\"round\" stroke-linejoin=\"round\" d=\"M17.9603 4.71704C18.4433 4.71704 18.8353 5.10661 18.8353 5.58661V6.13169C18.8353 6.66156 18.4057 7.0911 17.8758 7.0911L17.1117 19.1616C17.0846 19.6198 16.7013 19.9781 16.2384 19.9781H8.03443C7.57156 19.9781 7.18831 19.6198 7.16031 19.1616L6.39696 7.0911C5.86693 7.0911 5.43726 6.66143 5.43726 6.1314V5.58661C5.43726 5.10661 5.82926 4.71704 6.31226 4.71704H9.70288V4.12466C9.70288 3.59683 10.1351 3.16814 10.6663 3.16814H13.6063C14.1383 3.16814 14.5688 3.59683 14.5688 4.12466V4.71704H17.9603Z\" />\r\n<path fill-rule=\"evenodd\" clip-rule=\"evenodd\" stroke=\"#ff0000\" stroke-linecap=\"round\" stroke-linejoin=\"round\" d=\"M14.0894 7.46121V17.5412V7.46121Z\" />\r\n<path fill-rule=\"evenodd\" clip-rule=\"evenodd\" stroke=\"#ff0000\" stroke-linecap=\"round\" stroke-linejoin=\"round\" d=\"M10.0989 7.46909V17.5412V7.46909Z\" />\r\n</svg>";



        /// <summary>The icon name for copy table toolbar button icon.</summary>
        public const string CopyTableIconName = "copy-table";

        /// <summary>The path for copy table toolbar button icon.</summary>
        public const string CopyTableIcon = "\r\n<svg width=\"28\" height=\"28\" viewBox=\"0 0 28 28\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\">\r\n<path d=\"M21 6.53302H7C6.44772 6.53302 6 6.98074 6 7.53302V20.466C6 21.0183 6.44772 21.466 7 21.466H21C21.5523 21.466 22 21.0183 22 20.466V7.53302C22 6.98074 21.5523 6.53302 21 6.53302Z\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M11.716 6.53302V21.466\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M16.694 6.53302V21.466\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M6.73798 9.85199H21.671\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n</svg>";


        /// <summary>The icon name for analyze Line toolbar button icon.</summary>
        public const string AnalyzeLinesIconName = "analyze-lines";

        /// <summary>The path for analyze Line toolbar button icon.</summary>
        public const string AnalyzeLinesIcon = "\r\n<svg width=\"24\" height=\"25\" viewBox=\"0 0 24 25\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\">\r\n<path d=\"M6.52747 21.3127V15.7794H10.5369V21.3127H6.52747Z\" stroke-miterlimit=\"10\" stroke-linejoin=\"round\"/>\r\n<path d=\"M20.4943 21.3127H3.49426V3.31273\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M3.98987 9.31273L19.9789 9.31273\" stroke=\"#6988FF\" stroke-width=\"2\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M13.5001 7.32402L13.5001 4.80276H17.5028V7.32402M13.5001 11.3151L13.5001 21.2798M17.5028 21.2798V11.3428\" stroke-miterlimit=\"10\" stroke-linejoin=\"round\"/>\r\n</svg>";

        /// <summary>The icon name for analyze trends toolbar button icon.</summary>
        public const string AnalyzeTrendsIconName = "analyze-trends";

        /// <summary>The path for analyze trends toolbar button icon.</summary>
        public const string AnalyzeTrendsIcon = "\r\n<svg width=\"24\" height=\"25\" viewBox=\"0 0 24 25\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\">\r\n<path d=\"M20.4943 21.3127H3.49426V3.31273\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M6.50024 21.0119V16.4555H10.5097V21.0119H6.50024Z\" stroke-miterlimit=\"10\" stroke-linejoin=\"round\"/>\r\n<path d=\"M4.01054 15.436L9.69515 10.8946L14.1711 14.2925L20.1173 7.95422\" stroke=\"#6988FF\" stroke-width=\"2\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M12.5097 21L12.5096 16.0685M16.5124 20.917V14.9545M16.4978 7.98221V4.50589L12.5097 4.50589V10.0461\" stroke-miterlimit=\"10\" stroke-linejoin=\"round\"/>\r\n</svg>";

        /// <summary>The icon name for analyze TPH toolbar button icon.</summary>
        public const string AnalyzeTPHIconName = "analyze-tph";

        /// <summary>The path for analyze TPH toolbar button icon.</summary>
        public const string AnalyzeTPHIcon = "\r\n<svg width=\"28\" height=\"28\" viewBox=\"0 0 28 28\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\">\r\n<path d=\"M23 23H5V5\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path opacity=\"0.5\" d=\"M8.64307 5.5H12.6431V22.5H8.64307V5.5Z\" fill=\"#6988FF\" stroke=\"none\"/>\r\n<path opacity=\"0.5\" d=\"M16.584 5.5H20.584V22.5H16.584V5.5Z\" fill=\"#6988FF\" stroke=\"none\"/>\r\n<path d=\"M7 17.915L9.69746 13.915L15.3116 15.454L22.0242 8.30103\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n</svg>";

        /// <summary>The icon name for analyze Outliers toolbar button icon.</summary>
        public const string AnalyzeOutliersIconName = "analyze-outliers";

        /// <summary>The path for analyze Outliers toolbar button icon.</summary>
        public const string AnalyzeOutliersIcon = "\r\n<svg width=\"28\" height=\"28\" viewBox=\"0 0 28 28\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\">\r\n<path d=\"M15.701 19.042C15.701 18.7453 15.789 18.4553 15.9538 18.2086C16.1186 17.962 16.3529 17.7697 16.627 17.6562C16.901 17.5426 17.2026 17.5129 17.4936 17.5708C17.7846 17.6287 18.0519 17.7715 18.2616 17.9813C18.4714 18.1911 18.6143 18.4584 18.6722 18.7493C18.73 19.0403 18.7003 19.3419 18.5868 19.616C18.4733 19.8901 18.281 20.1244 18.0343 20.2892C17.7877 20.454 17.4976 20.542 17.201 20.542C16.8032 20.542 16.4216 20.384 16.1403 20.1026C15.859 19.8213 15.701 19.4398 15.701 19.042ZM10.085 18.431C10.085 18.1343 10.173 17.8443 10.3378 17.5976C10.5026 17.351 10.7369 17.1587 11.011 17.0452C11.285 16.9316 11.5866 16.9019 11.8776 16.9598C12.1686 17.0177 12.4359 17.1605 12.6456 17.3703C12.8554 17.5801 12.9983 17.8474 13.0562 18.1383C13.114 18.4293 13.0843 18.7309 12.9708 19.005C12.8573 19.2791 12.665 19.5134 12.4183 19.6782C12.1717 19.843 11.8816 19.931 11.585 19.931C11.1872 19.931 10.8056 19.773 10.5243 19.4916C10.243 19.2103 10.085 18.8288 10.085 18.431ZM17.915 14.459C17.915 14.1623 18.003 13.8723 18.1678 13.6256C18.3326 13.379 18.5669 13.1867 18.841 13.0732C19.115 12.9596 19.4166 12.9299 19.7076 12.9878C19.9986 13.0457 20.2659 13.1885 20.4756 13.3983C20.6854 13.6081 20.8283 13.8754 20.8862 14.1663C20.944 14.4573 20.9143 14.7589 20.8008 15.033C20.6873 15.3071 20.495 15.5414 20.2483 15.7062C20.0017 15.871 19.7116 15.959 19.415 15.959C19.0172 15.959 18.6356 15.8009 18.3543 15.5196C18.073 15.2383 17.915 14.8568 17.915 14.459ZM7.27698 14.459C7.27698 14.1623 7.36495 13.8723 7.52977 13.6256C7.6946 13.379 7.92886 13.1867 8.20295 13.0732C8.47704 12.9596 8.77864 12.9299 9.06961 12.9878C9.36058 13.0457 9.62786 13.1885 9.83764 13.3983C10.0474 13.6081 10.1903 13.8754 10.2482 14.1663C10.306 14.4573 10.2763 14.7589 10.1628 15.033C10.0493 15.3071 9.85701 15.5414 9.61033 15.7062C9.36366 15.871 9.07365 15.959 8.77698 15.959C8.37915 15.959 7.99762 15.8009 7.71632 15.5196C7.43501 15.2383 7.27698 14.8568 7.27698 14.459ZM12.893 12.959C12.893 12.6623 12.981 12.3723 13.1458 12.1256C13.3106 11.879 13.5449 11.6867 13.819 11.5732C14.093 11.4596 14.3946 11.4299 14.6856 11.4878C14.9766 11.5457 15.2439 11.6885 15.4536 11.8983C15.6634 12.1081 15.8063 12.3754 15.8642 12.6663C15.922 12.9573 15.8923 13.2589 15.7788 13.533C15.6653 13.8071 15.473 14.0414 15.2263 14.2062C14.9797 14.371 14.6896 14.459 14.393 14.459C13.9952 14.459 13.6136 14.3009 13.3323 14.0196C13.051 13.7383 12.893 13.3568 12.893 12.959Z\" stroke-opacity=\"0.4\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M21.446 9.31C22.2744 9.31 22.946 8.63842 22.946 7.81C22.946 6.98157 22.2744 6.31 21.446 6.31C20.6176 6.31 19.946 6.98157 19.946 7.81C19.946 8.63842 20.6176 9.31 21.446 9.31Z\" fill=\"#F8AD76\" fill-opacity=\"0.5\" stroke=\"#F8AD76\" stroke-miterlimit=\"10\"/>\r\n<path d=\"M23 23H5V5\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n</svg>";

        /// <summary>The icon name for analyze average toolbar button icon.</summary>
        public const string AnalyzeSeriesAvgIconName = "analyze-seriesavg";

        /// <summary>The path for analyze average toolbar button icon.</summary>
        public const string AnalyzeSeriesAvgIcon = "\r\n<svg width=\"24\" height=\"25\" viewBox=\"0 0 24 25\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\">\r\n<path d=\"M6.52747 21.3127V15.7794H10.5369V21.3127H6.52747Z\" stroke-miterlimit=\"10\" stroke-linejoin=\"round\"/>\r\n<path d=\"M20.4943 21.3127H3.49426V3.31273\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M3.98987 12.3127L19.9789 12.3127\" stroke=\"#FEB600\" stroke-width=\"2\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M13.5001 10.3145L13.5001 4.80276H17.5028V10.2868M13.5001 14.3074L13.5001 21.2798M17.5028 21.2798V14.3351\" stroke-miterlimit=\"10\" stroke-linejoin=\"round\"/>\r\n</svg>";

        /// <summary>The icon name for analyze high low toolbar button icon.</summary>
        public const string AnalyzeHiLowIconName = "analyze-hilow";

        /// <summary>The path for analyze high low toolbar button icon.</summary>
        public const string AnalyzeHiLowIcon = "\r\n<svg width=\"28\" height=\"28\" viewBox=\"0 0 28 28\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\">\r\n<path d=\"M23 23H5V5\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M6.95697 17.417L9.77397 13.417L15.49 15.017L22.647 7.80298\" stroke=\"#999999\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M22.6 14.503L15.457 9.19397L9.788 21.103L7.013 10.803\" stroke=\"#999999\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M7.00201 17.433V10.749\" stroke=\"#F8AD76\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M9.78601 21.107V13.435\" stroke=\"#F8AD76\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M15.451 15.01V9.185\" stroke=\"#F8AD76\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M22.647 14.548V7.84802\" stroke=\"#F8AD76\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n</svg>";

        /// <summary>The icon name for analyze value labels toolbar button icon.</summary>
        public const string AnalyzeValueLabelsIconName = "analyze-valuelabels";

        /// <summary>The path for analyze value labels toolbar button icon.</summary>
        public const string AnalyzeValueLabelsIcon = "\r\n<svg width=\"24\" height=\"24\" viewBox=\"0 0 24 24\" xmlns=\"http://www.w3.org/2000/svg\">\r\n<path d=\"M20.4943 21.0119H3.49426V3.01195\" fill=\"none\" stroke=\"black\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M8.95862 10.5886C9.64897 10.5886 10.2086 10.029 10.2086 9.33864C10.2086 8.64828 9.64897 8.08864 8.95862 8.08864C8.26826 8.08864 7.70862 8.64828 7.70862 9.33864C7.70862 10.029 8.26826 10.5886 8.95862 10.5886Z\" fill=\"#6988FF\" stroke=\"none\"/>\r\n<path d=\"M15.7731 15.6749C16.4634 15.6749 17.0231 15.1153 17.0231 14.4249C17.0231 13.7345 16.4634 13.1749 15.7731 13.1749C15.0827 13.1749 14.5231 13.7345 14.5231 14.4249C14.5231 15.1153 15.0827 15.6749 15.7731 15.6749Z\" fill=\"#6988FF\" stroke=\"none\"/>\r\n<path d=\"M11.1243 6.06444L6.43681 6.06444\" fill=\"none\" stroke=\"#6988FF\" stroke-width=\"2\" stroke-linecap=\"round\"/>\r\n<path d=\"M18.1278 18.013L13.4403 18.013\" fill=\"none\" stroke=\"#6988FF\" stroke-width=\"2\" stroke-linecap=\"round\"/>\r\n<path d=\"M5.62886 18.9787C5.55442 19.2447 5.70964 19.5206 5.97556 19.595C6.24148 19.6695 6.5174 19.5142 6.59184 19.2483L5.62886 18.9787ZM6.59184 19.2483L8.85502 11.1638L7.89205 10.8942L5.62886 18.9787L6.59184 19.2483Z\" stroke=\"none\"/>\r\n<path d=\"M21.1744 4.59529C21.2946 4.34666 21.1904 4.0477 20.9418 3.92754C20.6932 3.80739 20.3942 3.91154 20.2741 4.16018L21.1744 4.59529ZM17.0687 13.0912L21.1744 4.59529L20.2741 4.16018L16.1683 12.6561L17.0687 13.0912Z\" stroke=\"none\"/>\r\n<path d=\"M14.3014 13.4631L10.2771 10.455\" fill=\"none\" />\r\n</svg>";

        /// <summary>The icon name for analyze Grid toolbar button icon.</summary>
        public const string AnalyzeGridIconName = "analyze-grid";

        /// <summary>The path for analyze Grid toolbar button icon.</summary>
        public const string AnalyzeGridIcon = "\r\n<svg width=\"24\" height=\"25\" viewBox=\"0 0 24 25\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\">\r\n<path d=\"M4.00066 6.5381L19.9691 6.5381\" stroke=\"#D4D6DC\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M4.00066 11.4909H19.9691\" stroke=\"#D4D6DC\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M4.00066 16.5715H19.9691\" stroke=\"#D4D6DC\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M8.52942 20.3675L8.52942 4.39903\" stroke=\"#D4D6DC\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M13.4822 20.3675L13.4822 4.39903\" stroke=\"#D4D6DC\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M18.563 20.3675L18.563 4.39903\" stroke=\"#D4D6DC\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M20.4943 21.0119H3.49426V3.01195\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n</svg>";

        /// <summary>The icon name for analyze Crosshairs toolbar button icon.</summary>
        public const string AnalyzeCrosshairsIconName = "analyze-crosshairs";

        /// <summary>The path for analyze Crosshairs toolbar button icon.</summary>
        public const string AnalyzeCrosshairsIcon = "\r\n<svg width=\"24\" height=\"25\" viewBox=\"0 0 24 25\" xmlns=\"http://www.w3.org/2000/svg\">\r\n<path d=\"M12.4929 20.3675L12.4929 4.39903L12.4929 20.3675Z\" fill=\"#6988FF\"/>\r\n<path d=\"M12.4929 20.3675L12.4929 4.39903\" fill=\"none\" stroke=\"#6988FF\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M9.02246 20.6125H3.49426V14.1545\" fill=\"none\" stroke-miterlimit=\"10\" stroke-linejoin=\"round\"/>\r\n<path d=\"M4.00066 11.5833H19.9691\" fill=\"none\" stroke=\"#6988FF\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<rect x=\"1.00647\" y=\"10.1023\" width=\"4.9873\" height=\"3.01134\" rx=\"0.5\" fill=\"#6988FF\" stroke=\"none\"/>\r\n<rect x=\"10.0132\" y=\"19.1266\" width=\"4.9873\" height=\"3.01134\" rx=\"0.5\" fill=\"#6988FF\" stroke=\"none\"/>\r\n<path d=\"M3.99646 3.15462C3.99646 2.87847 3.7726 2.65462 3.49646 2.65462C3.22032 2.65462 2.99646 2.87847 2.99646 3.15462L3.99646 3.15462ZM3.99646 9.11908L3.99646 3.15462L2.99646 3.15462L2.99646 9.11908L3.99646 9.11908Z\" stroke=\"none\"/>\r\n<path d=\"M20.4977 21.1136C20.7738 21.1136 20.9977 20.8898 20.9977 20.6136C20.9977 20.3375 20.7738 20.1136 20.4977 20.1136L20.4977 21.1136ZM20.4977 20.1136L15.9982 20.1136L15.9982 21.1136L20.4977 21.1136L20.4977 20.1136Z\" stroke=\"none\"/>\r\n</svg>";

        /// <summary>The icon name for analyze max line toolbar button icon.</summary>
        public const string AnalyzeLinesMaxValueIconName = "analyze-lines-maxvalue";

        /// <summary>The path for analyze max line toolbar button icon.</summary>
        public const string AnalyzeLinesMaxValueIcon = "\r\n<svg width=\"24\" height=\"25\" viewBox=\"0 0 24 25\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\">\r\n<path d=\"M13.5001 7.29027L13.5001 21.3137M17.5028 21.3137V7.29027\" stroke-miterlimit=\"10\" stroke-linejoin=\"round\"/>\r\n<path d=\"M6.52747 21.3127V15.7794H10.5369V21.3127H6.52747Z\" stroke-miterlimit=\"10\" stroke-linejoin=\"round\"/>\r\n<path d=\"M20.4943 21.3127H3.49426V3.31273\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M3.98987 5.24243L19.9789 5.24243\" stroke=\"#66BB6A\" stroke-width=\"2\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n</svg>";

        /// <summary>The icon name for analyze min line toolbar button icon.</summary>
        public const string AnalyzeLinesMinValueIconName = "analyze-lines-minvalue";

        /// <summary>The path for analyze min line toolbar button icon.</summary>
        public const string AnalyzeLinesMinValueIcon = "\r\n<svg width=\"24\" height=\"25\" viewBox=\"0 0 24 25\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\">\r\n<path d=\"M13.5001 13.2851L13.5001 4.80276H17.5028V13.2851\" stroke-miterlimit=\"10\" stroke-linejoin=\"round\"/>\r\n<path d=\"M6.52747 17.3042V21.3127H10.5369V17.3042\" stroke-miterlimit=\"10\" stroke-linejoin=\"round\"/>\r\n<path d=\"M13.5061 17.3042V21.3127H17.5156V17.3042\" stroke-miterlimit=\"10\" stroke-linejoin=\"round\"/>\r\n<path d=\"M20.4943 21.3127H3.49426V3.31273\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M3.98987 15.2968L19.9789 15.2968\" stroke=\"#EF5451\" stroke-width=\"2\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n</svg>";

        /// <summary>The icon name for analyze median line toolbar button icon.</summary>
        public const string AnalyzeLinesMedianIconName = "analyze-lines-median";

        /// <summary>The path for analyze median line toolbar button icon.</summary>
        public const string AnalyzeLinesMedianIcon = "\r\n<svg width=\"24\" height=\"25\" viewBox=\"0 0 24 25\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\">\r\n<path d=\"M6.52747 21.3127V15.7794H10.5369V21.3127H6.52747Z\" stroke-miterlimit=\"10\" stroke-linejoin=\"round\"/>\r\n<path d=\"M20.4943 21.3127H3.49426V3.31273\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M3.98987 12.3127L19.9789 12.3127\" stroke=\"#FEB600\" stroke-width=\"2\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M13.5001 10.3145L13.5001 4.80276H17.5028V10.2868M13.5001 14.3074L13.5001 21.2798M17.5028 21.2798V14.3351\" stroke-miterlimit=\"10\" stroke-linejoin=\"round\"/>\r\n</svg>";

        /// <summary>The icon name for analyze percentile line toolbar button icon.</summary>
        public const string AnalyzeLinesPercentileIconName = "analyze-lines-percentile";

        /// <summary>The path for analyze percentile line toolbar button icon.</summary>
        public const string AnalyzeLinesPercentileIcon = "\r\n<svg width=\"28\" height=\"28\" viewBox=\"0 0 28 28\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\">\r\n<path d=\"M23 23H5V5\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M19.5887 23V9H15.5887L15.5887 23\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M12.4113 19H8.41132V23H12.4113V19Z\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M6.98999 14.242H22.217\" stroke=\"#6988FF\" stroke-width=\"2\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\" stroke-dasharray=\"3 3\"/>\r\n</svg>";

        /// <summary>The icon name for analyze mode line toolbar button icon.</summary>
        public const string AnalyzeLinesModeIconName = "analyze-lines-mode";

        /// <summary>The path for analyze mode line toolbar button icon.</summary>
        public const string AnalyzeLinesModeIcon = "\r\n<svg width=\"28\" height=\"28\" viewBox=\"0 0 28 28\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\">\r\n<path d=\"M23 23H5V5\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M19.5887 23V9H15.5887L15.5887 23\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M12.4113 19H8.41132V23H12.4113V19Z\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M7 14H23\" stroke=\"#EDDA4A\" stroke-width=\"2\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\" stroke-dasharray=\"3 3\"/>\r\n</svg>";

        /// <summary>The icon name for analyze trends exponential toolbar button icon.</summary>
        public const string AnalyzeTrendsExponentialIconName = "analyze-trends-exp";

        /// <summary>The path for analyze trends exponential toolbar button icon.</summary>
        public const string AnalyzeTrendsExponentialIcon = "\r\n<svg width=\"24\" height=\"25\" viewBox=\"0 0 24 25\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\">\r\n<path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M15.117 4.3284C15.117 4.88068 14.6693 5.3284 14.117 5.3284C13.5647 5.3284 13.117 4.88068 13.117 4.3284C13.117 3.77611 13.5647 3.3284 14.117 3.3284C14.6693 3.3284 15.117 3.77611 15.117 4.3284ZM11.6237 8.24435C11.6237 8.79663 11.1759 9.24435 10.6237 9.24435C10.0714 9.24435 9.62365 8.79663 9.62365 8.24435C9.62365 7.69206 10.0714 7.24435 10.6237 7.24435C11.1759 7.24435 11.6237 7.69206 11.6237 8.24435ZM7.60657 13.0078C7.60657 13.5601 7.15885 14.0078 6.60657 14.0078C6.05428 14.0078 5.60657 13.5601 5.60657 13.0078C5.60657 12.4555 6.05428 12.0078 6.60657 12.0078C7.15885 12.0078 7.60657 12.4555 7.60657 13.0078ZM11.4219 13.3679C11.9742 13.3679 12.4219 12.9202 12.4219 12.3679C12.4219 11.8156 11.9742 11.3679 11.4219 11.3679C10.8696 11.3679 10.4219 11.8156 10.4219 12.3679C10.4219 12.9202 10.8696 13.3679 11.4219 13.3679ZM19.0181 16.3625C19.0181 16.9148 18.5704 17.3625 18.0181 17.3625C17.4658 17.3625 17.0181 16.9148 17.0181 16.3625C17.0181 15.8102 17.4658 15.3625 18.0181 15.3625C18.5704 15.3625 19.0181 15.8102 19.0181 16.3625ZM14.9449 9.60795C15.4972 9.60795 15.9449 9.16023 15.9449 8.60795C15.9449 8.05566 15.4972 7.60795 14.9449 7.60795C14.3927 7.60795 13.9449 8.05566 13.9449 8.60795C13.9449 9.16023 14.3927 9.60795 14.9449 9.60795Z\"/>\r\n<path d=\"M6.11133 18.3003C14.0653 18.3003 18.1286 13.6444 20.0752 5.33693\" stroke=\"#ED4A99\" stroke-width=\"2\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M20.4943 21.3127H3.49426V3.31273\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n</svg>";

        /// <summary>The icon name for analyze trends trendline toolbar button icon.</summary>
        public const string AnalyzeTrendsTrendlineIconName = "analyze-trends-trendline";

        /// <summary>The path for analyze trends trendline toolbar button icon.</summary>
        public const string AnalyzeTrendsTrendlineIcon = "\r\n<svg width=\"24\" height=\"25\" viewBox=\"0 0 24 25\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\">\r\n<path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M16.0171 4.3284C16.0171 4.88068 15.5694 5.3284 15.0171 5.3284C14.4648 5.3284 14.0171 4.88068 14.0171 4.3284C14.0171 3.77612 14.4648 3.3284 15.0171 3.3284C15.5694 3.3284 16.0171 3.77612 16.0171 4.3284ZM12.0005 6.2911C12.0005 6.84338 11.5527 7.2911 11.0005 7.2911C10.4482 7.2911 10.0005 6.84338 10.0005 6.2911C10.0005 5.73881 10.4482 5.2911 11.0005 5.2911C11.5527 5.2911 12.0005 5.73881 12.0005 6.2911ZM8.00659 13.3078C8.00659 13.8601 7.55888 14.3078 7.00659 14.3078C6.45431 14.3078 6.00659 13.8601 6.00659 13.3078C6.00659 12.7555 6.45431 12.3078 7.00659 12.3078C7.55888 12.3078 8.00659 12.7555 8.00659 13.3078ZM10.0037 11.3092C10.556 11.3092 11.0037 10.8615 11.0037 10.3092C11.0037 9.75697 10.556 9.30925 10.0037 9.30925C9.45142 9.30925 9.00371 9.75697 9.00371 10.3092C9.00371 10.8615 9.45142 11.3092 10.0037 11.3092ZM15.0065 17.3113C15.0065 17.8636 14.5587 18.3113 14.0065 18.3113C13.4542 18.3113 13.0065 17.8636 13.0065 17.3113C13.0065 16.759 13.4542 16.3113 14.0065 16.3113C14.5587 16.3113 15.0065 16.759 15.0065 17.3113ZM18.0182 13.2972C18.5705 13.2972 19.0182 12.8495 19.0182 12.2972C19.0182 11.7449 18.5705 11.2972 18.0182 11.2972C17.466 11.2972 17.0182 11.7449 17.0182 12.2972C17.0182 12.8495 17.466 13.2972 18.0182 13.2972Z\"/>\r\n<path d=\"M6.20483 19.1167L20.4827 5.18151\" stroke=\"#ED4A99\" stroke-width=\"2\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M20.4943 21.3127H3.49426V3.31273\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n</svg>";

        /// <summary>The icon name for analyze trends logarithm toolbar button icon.</summary>
        public const string AnalyzeTrendsLogIconName = "analyze-trends-log";

        /// <summary>The path for analyze trends logarithm toolbar button icon.</summary>
        public const string AnalyzeTrendsLogIcon = "\r\n<svg width=\"24\" height=\"25\" viewBox=\"0 0 24 25\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\">\r\n<path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M11.1176 18.5468C11.1176 17.9945 11.5653 17.5468 12.1176 17.5468C12.6698 17.5468 13.1176 17.9945 13.1176 18.5468C13.1176 19.0991 12.6698 19.5468 12.1176 19.5468C11.5653 19.5468 11.1176 19.0991 11.1176 18.5468ZM14.7109 14.8309C14.7109 14.2786 15.1587 13.8309 15.7109 13.8309C16.2632 13.8309 16.7109 14.2786 16.7109 14.8309C16.7109 15.3831 16.2632 15.8309 15.7109 15.8309C15.1587 15.8309 14.7109 15.3831 14.7109 14.8309ZM18.328 10.3674C18.328 9.81514 18.7757 9.36743 19.328 9.36743C19.8803 9.36743 20.328 9.81514 20.328 10.3674C20.328 10.9197 19.8803 11.3674 19.328 11.3674C18.7757 11.3674 18.328 10.9197 18.328 10.3674ZM15.3128 9.20729C14.7605 9.20729 14.3128 9.655 14.3128 10.2073C14.3128 10.7596 14.7605 11.2073 15.3128 11.2073C15.865 11.2073 16.3128 10.7596 16.3128 10.2073C16.3128 9.655 15.865 9.20729 15.3128 9.20729ZM7.31647 6.01267C7.31647 5.46038 7.76418 5.01267 8.31647 5.01267C8.86875 5.01267 9.31647 5.46038 9.31647 6.01267C9.31647 6.56495 8.86875 7.01267 8.31647 7.01267C7.76418 7.01267 7.31647 6.56495 7.31647 6.01267ZM11.3897 13.4673C10.8374 13.4673 10.3897 13.915 10.3897 14.4673C10.3897 15.0195 10.8374 15.4673 11.3897 15.4673C11.9419 15.4673 12.3897 15.0195 12.3897 14.4673C12.3897 13.915 11.9419 13.4673 11.3897 13.4673Z\"/>\r\n<path d=\"M20.0752 5.33693C12.1213 5.33693 8.0579 9.99282 6.11133 18.3003\" stroke=\"#ED4A99\" stroke-width=\"2\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M20.4943 21.3127H3.49426V3.31273\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n</svg>";

        /// <summary>The icon name for analyze value Labels show last toolbar button icon.</summary>
        public const string AnalyzeValueLabelsShowLastIconName = "analyze-valuelabels-showlast";

        /// <summary>The path for analyze value label show last toolbar button icon.</summary>
        public const string AnalyzeValueLabelsShowLastIcon = "\r\n<svg width=\"28\" height=\"28\" viewBox=\"0 0 28 28\" xmlns=\"http://www.w3.org/2000/svg\">\r\n<path d=\"M23 23H5V5\" fill=\"none\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n<path d=\"M17 6H21V8H17V6Z\" fill=\"#6988FF\" stroke=\"none\"/>\r\n<path d=\"M17 24H21V26H17V24Z\" fill=\"#6988FF\" stroke=\"none\"/>\r\n<path d=\"M7 18.165L9.69746 14.165L15.3116 15.704L22.0242 8.55103\" fill=\"none\" stroke-miterlimit=\"10\" stroke-linecap=\"round\" stroke-linejoin=\"round\"/>\r\n</svg>";


        /// <summary>The icon name for date time field icon.</summary>
        public const string DateTimeFieldIconName = "date-time-field";

        /// <summary>The path for date time field icon.</summary>
        public const string DateTimeFieldIcon = @"
<svg xmlns=""http://www.w3.org/2000/svg"" width=""24"" height=""24"" viewBox=""0 0 24 24"" fill=""none"">
<path fill-rule=""evenodd"" clip-rule=""evenodd"" d=""M8.39347 3.24023L8.39317 4.45423H15.6062L15.6062 3.24023H17.1062L17.1062 4.45423L18.4026 4.45427C19.3208 4.45427 20.0738 5.16138 20.1468 6.06075L20.1526 6.20427V19.0097C20.1526 19.9279 19.4455 20.6809 18.5461 20.7539L18.4026 20.7597H5.59717C4.67899 20.7597 3.92598 20.0526 3.85297 19.1532L3.84717 19.0097V6.20427C3.84717 5.2861 4.55428 4.53308 5.45364 4.46008L5.59717 4.45427L6.89317 4.45423L6.89347 3.24023H8.39347ZM18.6522 10.4382H5.34717V19.0097C5.34717 19.1281 5.4294 19.2272 5.53985 19.2531L5.59717 19.2597H18.4026C18.5209 19.2597 18.6201 19.1775 18.646 19.067L18.6526 19.0097L18.6522 10.4382ZM5.59717 5.95427L6.89317 5.95423L6.89347 7.16831H8.39347L8.39317 5.95423H15.6062L15.6062 7.16831H17.1062L17.1062 5.95423L18.4026 5.95427L18.4599 5.96088C18.5704 5.98679 18.6526 6.08593 18.6526 6.20427L18.6522 8.93823H5.34717V6.20427L5.35377 6.14695C5.37968 6.03651 5.47882 5.95427 5.59717 5.95427Z"" fill=""#FF4DFF""/>
</svg>";


        /// <summary>The icon name for string field icon.</summary>
        public const string StringFieldIconName = "string-field";

        /// <summary>The path for string field icon.</summary>
        public const string StringFieldIcon = @"
<svg xmlns=""http://www.w3.org/2000/svg"" width=""24"" height=""24"" viewBox=""0 0 24 24"" fill=""none"">
<path fill-rule=""evenodd"" clip-rule=""evenodd"" d=""M6.78118 14.8609H4.11991L3.61396 16.8663H2L4.74222 7.13367H6.14875L8.90615 16.8663H7.29218L6.78118 14.8609ZM4.52972 13.2366H6.37136L5.44548 9.59356L4.52972 13.2366Z"" fill=""#FE4CFF""/>
<path fill-rule=""evenodd"" clip-rule=""evenodd"" d=""M9.59424 16.8663V7.13367H12.1746C13.0684 7.13367 13.7464 7.35982 14.2085 7.81214C14.6706 8.26446 14.9016 8.92733 14.9016 9.80078C14.9016 10.2776 14.8088 10.6976 14.6233 11.0608C14.4378 11.424 14.1798 11.6903 13.8492 11.8596C14.227 11.9844 14.5247 12.2362 14.7422 12.615C14.9598 12.9937 15.0686 13.4572 15.0686 14.0053C15.0686 14.9412 14.8426 15.6497 14.3906 16.131C13.9386 16.6123 13.2944 16.8574 12.4579 16.8663H9.59424ZM11.1121 12.6283V15.2553H12.4124C12.7699 15.2553 13.049 15.1428 13.2497 14.9178C13.4504 14.6927 13.5507 14.3819 13.5507 13.9853C13.5507 13.094 13.2016 12.6417 12.5034 12.6283H11.1121ZM11.1121 11.2112H12.2353C13.0009 11.1934 13.3838 10.7901 13.3838 10.0013C13.3838 9.56014 13.2868 9.24263 13.0928 9.04877C12.8989 8.85492 12.5928 8.758 12.1746 8.758H11.1121V11.2112Z"" fill=""#FE4CFF""/>
<path fill-rule=""evenodd"" clip-rule=""evenodd"" d=""M21.9899 13.6243C21.9326 14.6716 21.64 15.496 21.1121 16.0976C20.5843 16.6992 19.8886 17 19.0251 17C18.0807 17 17.3378 16.58 16.7964 15.74C16.2551 14.9 15.9844 13.7469 15.9844 12.2807V11.6858C15.9844 10.75 16.1092 9.92558 16.3588 9.21257C16.6084 8.49955 16.9651 7.95254 17.4288 7.57152C17.8926 7.19051 18.4315 7 19.0453 7C19.8953 7 20.58 7.3008 21.0995 7.90241C21.6189 8.50401 21.9191 9.34848 22.0001 10.4358H20.4822C20.4451 9.80748 20.3127 9.35183 20.0851 9.06885C19.8574 8.78587 19.5108 8.64438 19.0453 8.64438C18.5394 8.64438 18.1608 8.88391 17.9095 9.36297C17.6582 9.84203 17.5292 10.5851 17.5224 11.5922V12.3275C17.5224 13.3792 17.643 14.1479 17.8842 14.6337C18.1254 15.1194 18.5057 15.3623 19.0251 15.3623C19.4939 15.3623 19.8439 15.2208 20.0749 14.9378C20.306 14.6549 20.4384 14.217 20.4721 13.6243H21.9899Z"" fill=""#FE4CFF""/>
</svg>";


        /// <summary>The icon name for numeric field icon.</summary>
        public const string NumericFieldIconName = "numeric-field";

        /// <summary>The path for numeric field icon.</summary>
        public const string NumericFieldIcon = @"
<svg xmlns=""http://www.w3.org/2000/svg"" width=""24"" height=""24"" viewBox=""0 0 24 24"" fill=""none"">
<path fill-rule=""evenodd"" clip-rule=""evenodd"" d=""M5.89196 16.8664H4.11786V9.41983L2 10.1351V8.56421L5.70166 7.12036H5.89196V16.8664Z"" fill=""#FF9D00""/>
<path fill-rule=""evenodd"" clip-rule=""evenodd"" d=""M13.9222 16.8663H7.7957V15.5428L10.687 12.1872C11.084 11.7148 11.3777 11.3026 11.568 10.9505C11.7583 10.5985 11.8534 10.2643 11.8534 9.94786C11.8534 9.51559 11.7531 9.1758 11.5526 8.92848C11.3521 8.68115 11.0656 8.55749 10.6932 8.55749C10.2921 8.55749 9.97597 8.70789 9.74475 9.00869C9.51352 9.30949 9.39791 9.70499 9.39791 10.1952H7.61768C7.61768 9.60249 7.74761 9.06105 8.00749 8.57086C8.26736 8.08066 8.63466 7.6963 9.10939 7.41778C9.58412 7.13926 10.1223 7 10.7239 7C11.6447 7 12.3598 7.24064 12.8694 7.72193C13.3789 8.20321 13.6336 8.88279 13.6336 9.7607C13.6336 10.242 13.519 10.7322 13.2899 11.2313C13.0607 11.7304 12.6678 12.3119 12.1112 12.9759L10.0793 15.3088H13.9222V16.8663Z"" fill=""#FF9D00""/>
<path fill-rule=""evenodd"" clip-rule=""evenodd"" d=""M16.8133 11.1444H17.7587C18.2089 11.1444 18.5424 11.0218 18.7593 10.7767C18.9762 10.5316 19.0847 10.2063 19.0847 9.8008C19.0847 9.40864 18.9773 9.10339 18.7624 8.88503C18.5475 8.66667 18.2519 8.55749 17.8753 8.55749C17.5357 8.55749 17.2512 8.65887 17.0221 8.86163C16.7929 9.06439 16.6783 9.32843 16.6783 9.65374H14.9042C14.9042 9.14572 15.03 8.69006 15.2817 8.28676C15.5334 7.88347 15.8854 7.56818 16.3376 7.34091C16.7898 7.11364 17.2881 7 17.8324 7C18.7777 7 19.5185 7.24621 20.0546 7.73864C20.5907 8.23106 20.8588 8.90953 20.8588 9.77406C20.8588 10.2197 20.734 10.6297 20.4843 11.004C20.2347 11.3783 19.9073 11.6658 19.5021 11.8663C20.0055 12.0624 20.381 12.3565 20.6286 12.7487C20.8762 13.1408 21 13.6043 21 14.139C21 15.0036 20.7104 15.6965 20.1313 16.2179C19.5522 16.7393 18.7859 17 17.8324 17C16.9402 17 16.2107 16.7438 15.6439 16.2313C15.0771 15.7188 14.7937 15.0414 14.7937 14.1992H16.5678C16.5678 14.5646 16.6936 14.8632 16.9453 15.0949C17.197 15.3267 17.507 15.4425 17.8753 15.4425C18.2969 15.4425 18.6273 15.3211 18.8668 15.0782C19.1062 14.8353 19.2259 14.5134 19.2259 14.1123C19.2259 13.1408 18.7348 12.6551 17.7526 12.6551H16.8133V11.1444Z"" fill=""#FF9D00""/>
</svg>";

        #endregion Icon Names and Paths

        #endregion Fields

        #region Methods

        /// <summary>
        /// Registers the DataChart icons into the shared SVG icon registry.
        /// </summary>
        public static void Register()
        {
            // The flag is static, so every caller in the application domain shares it. Once one
            // call has finished all registrations, each later call stops here and no key is added
            // a second time. The flag is set only at the very end of the method. A call that
            // throws partway through therefore leaves it false, and the next call starts again
            // from the first icon. That retry re-adds any keys the failed pass had already added
            // before the exception.
            if (_isRegistered)
            {
                // Returning here leaves the registry as the first completed pass left it. Nothing
                // in this method replaces or refreshes markup, so Register cannot be used to
                // re-apply icon strings after that first completed pass. Any later attempt to
                // register under these keys would have to happen outside this method.
                return;
            }

            // All 31 calls below pass the same collection name, ChartToolbarIcons. They use 31
            // distinct keys, one for each key constant declared above, so no key is given twice
            // within one pass. This first entry stores the reset markup, whose root declares a 24
            // by 24 size and viewBox, under the key reset. The key reset-annotation further down
            // is a separate entry in the same collection, not another name for this one.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, ResetIconName, ResetIcon);
            // Key zoomin. Its root declares width 24 and height 25 with a 0 0 24 25 viewBox, one
            // unit taller than the reset markup. The icons in this collection therefore do not
            // share a single size. Three sizes occur across the 31 entries: 24 by 24, 24 by 25 and
            // 28 by 28.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, ZoomInIconName, ZoomInIcon);
            // Key zoomout, written without a hyphen like zoomin. Most multiword keys in this
            // collection do use hyphens, for example copy-image and create-annotation. Callers
            // must therefore use the exact text of ZoomOutIconName rather than infer a key from
            // the hyphenated pattern. A key such as zoom-out is a different string from the one
            // registered here.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, ZoomOutIconName, ZoomOutIcon);
            // Key copy, 24 by 24. Its root sets fill to none, and its two paths give line-cap and
            // line-join attributes but no stroke color of their own. The annotation entries
            // registered below differ from this: they hard-code a stroke color on each of their
            // paths inside the markup.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, CopyIconName, CopyIcon);
            // Key copy-image, 28 by 28. Its root sets stroke to none and leaves fill unset, the
            // reverse of most entries, which set fill to none. None of its three paths has stroke
            // attributes, so its shapes are given by fill alone.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, CopyImageIconName, CopyImageIcon);
            // Key copy-table, 28 by 28. It is added right after copy-image, although its constants
            // are declared after the three annotation icons. The calls here do not follow
            // declaration order, so the order of the declarations above is no guide to the order
            // of additions.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, CopyTableIconName, CopyTableIcon);
            // Key create-annotation. The verb comes first in the key, while the constant name puts
            // Annotation first (AnnotationCreateIconName), so the key text, not the constant name,
            // is what matches this entry. The markup sets an explicit stroke color on each of its
            // three paths, so this icon carries its own color in the string.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, AnnotationCreateIconName, AnnotationCreateIcon);
            // Key delete-annotation, with the same verb-first pattern as create-annotation. Its
            // five paths each set an explicit stroke color. Three share one color and two share
            // another, so the registered markup is not a single-color drawing.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, AnnotationDeleteIconName, AnnotationDeleteIcon);
            // Key reset-annotation, 24 by 24. Each of its three paths sets an explicit stroke
            // color. It is a separate key from the plain reset added first, so the two reset
            // entries are stored and found independently.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, AnnotationResetIconName, AnnotationResetIcon);
            // Key analyze. The markup is passed here as a verbatim literal, not through the
            // AnalyzeIcon constant, so editing AnalyzeIcon does not change what this call
            // registers. The literal's path data match that constant. However, a verbatim literal
            // takes its line breaks from the source file itself, while the constant spells out
            // carriage return and line feed. The two strings can therefore differ in their
            // line-break characters.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, AnalyzeIconName, 
                @"
<svg width=""24"" height=""25"" viewBox=""0 0 24 25"" fill=""none"" xmlns=""http://www.w3.org/2000/svg"">
<path d=""M20.4943 21.3127H3.49426V3.31273"" stroke-miterlimit=""10"" stroke-linecap=""round"" stroke-linejoin=""round""/>
<path d=""M6.50024 21.0119V16.4555H10.5097V21.0119H6.50024Z"" stroke-miterlimit=""10"" stroke-linejoin=""round""/>
<path d=""M4.01054 15.436L9.69515 10.8946L14.1711 14.2925L20.1173 7.95422"" stroke=""#6988FF"" stroke-width=""2"" stroke-linecap=""round"" stroke-linejoin=""round""/>
<path d=""M12.5097 21L12.5096 16.0685M16.5124 20.917V14.9545M16.4978 7.98221V4.50589L12.5097 4.50589V10.0461"" stroke-miterlimit=""10"" stroke-linejoin=""round""/>
</svg>");
            // Key analyze-lines. This key and the later analyze-lines-maxvalue, -minvalue,
            // -median, -percentile and -mode keys share a prefix. Each is still a separate,
            // complete key. Nothing in these calls links them beyond the text of their names.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, AnalyzeLinesIconName, AnalyzeLinesIcon);
            // Key analyze-trends, again passed as a verbatim literal instead of the
            // AnalyzeTrendsIcon constant. Its text is identical to the literal passed for analyze
            // above, so both keys receive the same drawing. Editing only one of the two arguments
            // makes them diverge, and editing the AnalyzeTrendsIcon constant changes neither.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, AnalyzeTrendsIconName,
                @"
<svg width=""24"" height=""25"" viewBox=""0 0 24 25"" fill=""none"" xmlns=""http://www.w3.org/2000/svg"">
<path d=""M20.4943 21.3127H3.49426V3.31273"" stroke-miterlimit=""10"" stroke-linecap=""round"" stroke-linejoin=""round""/>
<path d=""M6.50024 21.0119V16.4555H10.5097V21.0119H6.50024Z"" stroke-miterlimit=""10"" stroke-linejoin=""round""/>
<path d=""M4.01054 15.436L9.69515 10.8946L14.1711 14.2925L20.1173 7.95422"" stroke=""#6988FF"" stroke-width=""2"" stroke-linecap=""round"" stroke-linejoin=""round""/>
<path d=""M12.5097 21L12.5096 16.0685M16.5124 20.917V14.9545M16.4978 7.98221V4.50589L12.5097 4.50589V10.0461"" stroke-miterlimit=""10"" stroke-linejoin=""round""/>
</svg>");
            // Key analyze-tph, 28 by 28. Two of its four paths set opacity 0.5, their own fill
            // color and stroke none, so those shapes are drawn by fill alone and half transparent.
            // The remaining two paths carry only stroke attributes and no color.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, AnalyzeTPHIconName, AnalyzeTPHIcon);
            // Key analyze-outliers, 28 by 28, three paths. The first sets stroke-opacity 0.4, and
            // the second sets both fill and stroke color with fill-opacity 0.5. The transparency
            // in this icon is therefore written into the markup itself.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, AnalyzeOutliersIconName, AnalyzeOutliersIcon);
            // Key analyze-seriesavg, a third verbatim literal passed in place of its constant,
            // AnalyzeSeriesAvgIcon. The same literal text is passed again for analyze-lines-median
            // below, so the two keys share one drawing. Editing either argument, or the constant,
            // changes only that one place.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, AnalyzeSeriesAvgIconName, 
                @"
<svg width=""24"" height=""25"" viewBox=""0 0 24 25"" fill=""none"" xmlns=""http://www.w3.org/2000/svg"">
<path d=""M6.52747 21.3127V15.7794H10.5369V21.3127H6.52747Z"" stroke-miterlimit=""10"" stroke-linejoin=""round""/>
<path d=""M20.4943 21.3127H3.49426V3.31273"" stroke-miterlimit=""10"" stroke-linecap=""round"" stroke-linejoin=""round""/>
<path d=""M3.98987 12.3127L19.9789 12.3127"" stroke=""#FEB600"" stroke-width=""2"" stroke-miterlimit=""10"" stroke-linecap=""round"" stroke-linejoin=""round""/>
<path d=""M13.5001 10.3145L13.5001 4.80276H17.5028V10.2868M13.5001 14.3074L13.5001 21.2798M17.5028 21.2798V14.3351"" stroke-miterlimit=""10"" stroke-linejoin=""round""/>
</svg>");
            // Key analyze-hilow, 28 by 28. Six of its seven paths set one of two stroke colors,
            // and the first path sets none. This icon draws its lines in fixed colors from the
            // markup, apart from that first path.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, AnalyzeHiLowIconName, AnalyzeHiLowIcon);
            // Key analyze-valuelabels, 24 by 24. Its root has no fill attribute, so fill is
            // decided path by path. Four of its eight paths set stroke to none and so show only as
            // filled shapes, while the others set fill to none and are drawn as strokes.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, AnalyzeValueLabelsIconName, AnalyzeValueLabelsIcon);
            // Key analyze-grid, 24 by 25, seven paths. The first six share one explicit stroke
            // color, and the last sets no color. That last path repeats the path data of the first
            // path in analyze-valuelabels, M20.4943 21.0119H3.49426V3.01195.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, AnalyzeGridIconName, AnalyzeGridIcon);
            // Key analyze-crosshairs, 24 by 25. Besides paths, its markup contains two rect
            // elements with rx 0.5. This shows that the strings handed to AddSvgPathString are
            // complete svg documents, root element included, and not bare path data; the same
            // holds for every other entry here.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, AnalyzeCrosshairsIconName, AnalyzeCrosshairsIcon);
            // Key analyze-lines-maxvalue, 24 by 25, four paths. Only the last sets a stroke width,
            // 2, and its own color; the other three set neither. Its second path is closed with Z,
            // while the first is two open segments.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, AnalyzeLinesMaxValueIconName, AnalyzeLinesMaxValueIcon);
            // Key analyze-lines-minvalue, 24 by 25, five paths. Again only the last sets a color
            // and a stroke width of 2. Its three bar paths end without Z, unlike the closed
            // rectangle path in maxvalue.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, AnalyzeLinesMinValueIconName, AnalyzeLinesMinValueIcon);
            // Key analyze-lines-median, passed the same verbatim literal text as
            // analyze-seriesavg. The AnalyzeLinesMedianIcon constant holds the same path data, but
            // this call does not read it. Keeping the registered markup and the constant in step
            // therefore means editing this argument as well as the constant.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, AnalyzeLinesMedianIconName, 
                @"
<svg width=""24"" height=""25"" viewBox=""0 0 24 25"" fill=""none"" xmlns=""http://www.w3.org/2000/svg"">
<path d=""M6.52747 21.3127V15.7794H10.5369V21.3127H6.52747Z"" stroke-miterlimit=""10"" stroke-linejoin=""round""/>
<path d=""M20.4943 21.3127H3.49426V3.31273"" stroke-miterlimit=""10"" stroke-linecap=""round"" stroke-linejoin=""round""/>
<path d=""M3.98987 12.3127L19.9789 12.3127"" stroke=""#FEB600"" stroke-width=""2"" stroke-miterlimit=""10"" stroke-linecap=""round"" stroke-linejoin=""round""/>
<path d=""M13.5001 10.3145L13.5001 4.80276H17.5028V10.2868M13.5001 14.3074L13.5001 21.2798M17.5028 21.2798V14.3351"" stroke-miterlimit=""10"" stroke-linejoin=""round""/>
</svg>");
            // Key analyze-lines-percentile, 28 by 28. Its last path sets stroke-dasharray to 3 3,
            // which by the SVG rules draws three-unit dashes separated by three-unit gaps. That
            // path also has a stroke width of 2 and its own color.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, AnalyzeLinesPercentileIconName, AnalyzeLinesPercentileIcon);
            // Key analyze-lines-mode, 28 by 28. Its first three paths carry the same path data as
            // analyze-lines-percentile. It differs in the last path's coordinates, M7 14H23
            // against M6.98999 14.242H22.217, and in that path's color. Both use width 2 and the 3
            // 3 dash pattern.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, AnalyzeLinesModeIconName, AnalyzeLinesModeIcon);
            // Key analyze-trends-exp. The key shortens the word in the constant name to exp, so it
            // cannot be derived from AnalyzeTrendsExponentialIconName. The first path uses the
            // evenodd fill rule, under which regions enclosed an even number of times stay
            // unfilled.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, AnalyzeTrendsExponentialIconName, AnalyzeTrendsExponentialIcon);
            // Key analyze-trends-trendline. It, analyze-trends-exp and analyze-trends-log each
            // have three paths. In each, the middle path sets stroke width 2 and one shared color,
            // and the last path's data are identical across all three. The three therefore differ
            // only in the data of their first two paths.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, AnalyzeTrendsTrendlineIconName, AnalyzeTrendsTrendlineIcon);
            // Key analyze-trends-log. Its second path runs between the same two end points as the
            // exp icon's curve, but in reverse. It starts at 20.0752,5.33693 and ends at
            // 6.11133,18.3003, while the exp curve goes the other way, and the control points
            // differ.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, AnalyzeTrendsLogIconName, AnalyzeTrendsLogIcon);
            // Key analyze-valuelabels-showlast, 28 by 28, formed by adding a -showlast suffix to
            // the analyze-valuelabels key. Like that entry, its root has no fill, so each path
            // states fill itself. Two of its four paths are filled shapes with stroke none, and
            // the other two set fill to none.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, AnalyzeValueLabelsShowLastIconName, AnalyzeValueLabelsShowLastIcon);
            // Key string-field. This call and the next two register markup held in verbatim
            // constants, whose line breaks come from the source file. All three set fill colors on
            // their paths rather than using strokes. String is added before date-time even though
            // DateTimeFieldIcon is declared first.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, StringFieldIconName, StringFieldIcon);
            // Key date-time-field, 24 by 24. Its single path uses the evenodd fill rule with one
            // fill color, so areas enclosed an even number of times inside the outline stay
            // transparent.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, DateTimeFieldIconName, DateTimeFieldIcon);
            // Key numeric-field, the last addition, with three filled paths sharing one color. If
            // this call or any earlier one throws, execution never reaches the flag assignment
            // that follows.
            SvgIconRegistry.Instance.AddSvgPathString(IconCollectionName, NumericFieldIconName, NumericFieldIcon);

            // The flag is set only here, after all 31 calls have returned, so the early return
            // above is taken only after a completed pass. If the flag were set before the calls, a
            // pass that failed midway would still mark the work as done. Every later call would
            // then return early, and the icons after the failing call would stay absent for the
            // rest of the application domain.
            _isRegistered = true;
        }

        #endregion Methods
    }
}
