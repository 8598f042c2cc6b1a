/*
 * Gives the UI typed, static access to its localized strings and three bitmaps, a shared settings
 * object, a set of view contracts and a five-value enum. Each resource getter passes its own key,
 * written as a string literal, to one lazily created ResourceManager. It also passes the shared
 * Culture value, so setting Culture once changes what all later lookups return. Settings.Default
 * hands out one synchronized ApplicationSettingsBase instance for the process. The interfaces
 * declare how day, grid and position views accept and remove child elements and redraw.
 */
namespace GarlaNia.UI.Properties {
    /// <summary>
    /// The GeneratedCode attribute names StronglyTypedResourceBuilder as the producer.
    /// DebuggerNonUserCode marks every member as non-user code, so with Just My Code enabled the
    /// debugger steps over these getters. Every member is static, and the class keeps no instance
    /// state.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {
        
        /// <summary>
        /// Cached manager. It is null until the ResourceManager getter first runs, and after that
        /// every getter in this class shares this one instance.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture passed to every lookup. It starts as null, and a null culture makes
        /// ResourceManager use the calling thread's CurrentUICulture at each call. By default, each
        /// thread therefore sees text for its own UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// The constructor is internal and empty, so nothing outside this assembly can create an
        /// instance; every member is static anyway. The suppression keeps the analyzer from
        /// reporting the constructor as uncalled code.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        /// <summary>
        /// EditorBrowsable Advanced hides this property from default IntelliSense lists. It is
        /// still public, so code can call GetString or GetObject on it with a key that has no typed
        /// getter here, such as a key built at run time.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Lazy creation: the first call to any getter builds the manager, and later calls
                // reuse it. The check and the assignment are not under a lock, so two threads
                // arriving first together can each build one; the last write is kept, and both
                // read the same resources.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resource name in this assembly. The
                    // constructor does not check this: a wrong name shows up only at the first
                    // lookup, as MissingManifestResourceException. Satellite assemblies for other
                    // cultures are located under the same base name, and a missing key falls back
                    // toward the neutral resources.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GarlaNia.UI.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Culture is static, so setting it changes the language of every getter on every thread in
        /// the process, overriding each thread's CurrentUICulture. Setting it back to null restores
        /// the per-thread behavior.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// The only key with the ctr_ prefix. Like every getter here, the lookup uses the string
        /// literal, not the property name. Renaming the property leaves lookups unchanged, but
        /// editing the literal requires a resource entry with the new key.
        /// </summary>
        public static string ctr_CreateRelease {
            get {
                // GetString returns null when no resource set on the culture fallback chain holds
                // this key, so a missing entry reaches callers as null rather than as an
                // exception.
                return ResourceManager.GetString("ctr_CreateRelease", resourceCulture);
            }
        }

        /// <summary>
        /// The three icon getters read non-string entries with GetObject and cast the result, so
        /// each of these entries must hold a Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap icon_add {
            get {
                // The same culture argument as the strings, so a culture-specific resource set can
                // supply a different image under the same key.
                object obj = ResourceManager.GetObject("icon_add", resourceCulture);
                // A missing key gives null, and casting null yields a null Bitmap. An entry of any
                // other type makes this cast throw InvalidCastException.
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// The same lookup-and-cast pattern as icon_add, under its own key.
        /// </summary>
        public static System.Drawing.Bitmap icon_delete {
            get {
                object obj = ResourceManager.GetObject("icon_delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap icon_edit {
            get {
                object obj = ResourceManager.GetObject("icon_edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// From here on, each string getter is a single lookup: its key literal plus
        /// resourceCulture. Members are ordered by key as text, which is why numbered keys later
        /// run _0, _1, _10, _11, _12, _2 and so on.
        /// </summary>
        public static string str_Add {
            get {
                return ResourceManager.GetString("str_Add", resourceCulture);
            }
        }

        public static string str_AskToSaveDayChanges {
            get {
                return ResourceManager.GetString("str_AskToSaveDayChanges", resourceCulture);
            }
        }

        public static string str_Block {
            get {
                return ResourceManager.GetString("str_Block", resourceCulture);
            }
        }

        public static string str_BlockParamsDD {
            get {
                return ResourceManager.GetString("str_BlockParamsDD", resourceCulture);
            }
        }

        /// <summary>
        /// str_BlockType_DEF through str_BlockType_RECL are five independent keys. No member of
        /// this class maps a value to one of them, so any choice among them happens outside this
        /// class, through these getters or by building the key and calling
        /// ResourceManager.GetString.
        /// </summary>
        public static string str_BlockType_DEF {
            get {
                return ResourceManager.GetString("str_BlockType_DEF", resourceCulture);
            }
        }

        public static string str_BlockType_MUS {
            get {
                return ResourceManager.GetString("str_BlockType_MUS", resourceCulture);
            }
        }

        public static string str_BlockType_NEWS {
            get {
                return ResourceManager.GetString("str_BlockType_NEWS", resourceCulture);
            }
        }

        public static string str_BlockType_PROG {
            get {
                return ResourceManager.GetString("str_BlockType_PROG", resourceCulture);
            }
        }

        public static string str_BlockType_RECL {
            get {
                return ResourceManager.GetString("str_BlockType_RECL", resourceCulture);
            }
        }

        public static string str_BroadcastAddViewTitle {
            get {
                return ResourceManager.GetString("str_BroadcastAddViewTitle", resourceCulture);
            }
        }

        public static string str_BroadcastBrowserTitle {
            get {
                return ResourceManager.GetString("str_BroadcastBrowserTitle", resourceCulture);
            }
        }

        public static string str_BroadcastDay_AddPositionDDD {
            get {
                return ResourceManager.GetString("str_BroadcastDay_AddPositionDDD", resourceCulture);
            }
        }

        /// <summary>
        /// str_BroadcastDay_Day_0 is the only numbered Day_ key in this class; no Day_1 or higher
        /// getter exists.
        /// </summary>
        public static string str_BroadcastDay_Day_0 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_Day_0", resourceCulture);
            }
        }

        public static string str_BroadcastDay_Month {
            get {
                return ResourceManager.GetString("str_BroadcastDay_Month", resourceCulture);
            }
        }

        public static string str_BroadcastDay_MonthDay {
            get {
                return ResourceManager.GetString("str_BroadcastDay_MonthDay", resourceCulture);
            }
        }

        /// <summary>
        /// Thirteen keys, MonthNum_0 through MonthNum_12, each with its own getter. Building the
        /// key "str_BroadcastDay_MonthNum_" + 3 reaches the same entry as
        /// str_BroadcastDay_MonthNum_3. A number outside 0 to 12 builds a key with no getter here.
        /// </summary>
        public static string str_BroadcastDay_MonthNum_0 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_MonthNum_0", resourceCulture);
            }
        }

        public static string str_BroadcastDay_MonthNum_1 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_MonthNum_1", resourceCulture);
            }
        }

        /// <summary>
        /// Sorting by text puts 10, 11 and 12 right after 1, so the order of these getters is not
        /// numeric order.
        /// </summary>
        public static string str_BroadcastDay_MonthNum_10 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_MonthNum_10", resourceCulture);
            }
        }

        public static string str_BroadcastDay_MonthNum_11 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_MonthNum_11", resourceCulture);
            }
        }

        public static string str_BroadcastDay_MonthNum_12 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_MonthNum_12", resourceCulture);
            }
        }

        public static string str_BroadcastDay_MonthNum_2 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_MonthNum_2", resourceCulture);
            }
        }

        public static string str_BroadcastDay_MonthNum_3 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_MonthNum_3", resourceCulture);
            }
        }

        public static string str_BroadcastDay_MonthNum_4 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_MonthNum_4", resourceCulture);
            }
        }

        public static string str_BroadcastDay_MonthNum_5 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_MonthNum_5", resourceCulture);
            }
        }

        public static string str_BroadcastDay_MonthNum_6 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_MonthNum_6", resourceCulture);
            }
        }

        public static string str_BroadcastDay_MonthNum_7 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_MonthNum_7", resourceCulture);
            }
        }

        public static string str_BroadcastDay_MonthNum_8 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_MonthNum_8", resourceCulture);
            }
        }

        public static string str_BroadcastDay_MonthNum_9 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_MonthNum_9", resourceCulture);
            }
        }

        /// <summary>
        /// str_BroadcastDay_Week and str_BroadcastDay_WeekDay are unnumbered keys. Each is separate
        /// from the numbered family that follows it.
        /// </summary>
        public static string str_BroadcastDay_Week {
            get {
                return ResourceManager.GetString("str_BroadcastDay_Week", resourceCulture);
            }
        }

        /// <summary>
        /// Eight numbered keys, Week_0 through Week_7, each read by its own getter.
        /// </summary>
        public static string str_BroadcastDay_Week_0 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_Week_0", resourceCulture);
            }
        }

        public static string str_BroadcastDay_Week_1 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_Week_1", resourceCulture);
            }
        }

        public static string str_BroadcastDay_Week_2 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_Week_2", resourceCulture);
            }
        }

        public static string str_BroadcastDay_Week_3 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_Week_3", resourceCulture);
            }
        }

        public static string str_BroadcastDay_Week_4 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_Week_4", resourceCulture);
            }
        }

        public static string str_BroadcastDay_Week_5 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_Week_5", resourceCulture);
            }
        }

        public static string str_BroadcastDay_Week_6 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_Week_6", resourceCulture);
            }
        }

        public static string str_BroadcastDay_Week_7 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_Week_7", resourceCulture);
            }
        }

        public static string str_BroadcastDay_WeekDay {
            get {
                return ResourceManager.GetString("str_BroadcastDay_WeekDay", resourceCulture);
            }
        }

        /// <summary>
        /// Eleven numbered keys, WeekDay_0 through WeekDay_10. Text ordering places WeekDay_10
        /// between WeekDay_1 and WeekDay_2.
        /// </summary>
        public static string str_BroadcastDay_WeekDay_0 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_WeekDay_0", resourceCulture);
            }
        }

        public static string str_BroadcastDay_WeekDay_1 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_WeekDay_1", resourceCulture);
            }
        }

        public static string str_BroadcastDay_WeekDay_10 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_WeekDay_10", resourceCulture);
            }
        }

        public static string str_BroadcastDay_WeekDay_2 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_WeekDay_2", resourceCulture);
            }
        }

        public static string str_BroadcastDay_WeekDay_3 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_WeekDay_3", resourceCulture);
            }
        }

        public static string str_BroadcastDay_WeekDay_4 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_WeekDay_4", resourceCulture);
            }
        }

        public static string str_BroadcastDay_WeekDay_5 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_WeekDay_5", resourceCulture);
            }
        }

        public static string str_BroadcastDay_WeekDay_6 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_WeekDay_6", resourceCulture);
            }
        }

        public static string str_BroadcastDay_WeekDay_7 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_WeekDay_7", resourceCulture);
            }
        }

        public static string str_BroadcastDay_WeekDay_8 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_WeekDay_8", resourceCulture);
            }
        }

        public static string str_BroadcastDay_WeekDay_9 {
            get {
                return ResourceManager.GetString("str_BroadcastDay_WeekDay_9", resourceCulture);
            }
        }

        public static string str_BroadcastDayParamsName {
            get {
                return ResourceManager.GetString("str_BroadcastDayParamsName", resourceCulture);
            }
        }

        public static string str_BroadcastDeleteQuestion {
            get {
                return ResourceManager.GetString("str_BroadcastDeleteQuestion", resourceCulture);
            }
        }

        public static string str_BroadcastDeletingDDD {
            get {
                return ResourceManager.GetString("str_BroadcastDeletingDDD", resourceCulture);
            }
        }

        public static string str_BroadcastEditViewTitle {
            get {
                return ResourceManager.GetString("str_BroadcastEditViewTitle", resourceCulture);
            }
        }

        public static string str_BroadcastGridAddViewTitle {
            get {
                return ResourceManager.GetString("str_BroadcastGridAddViewTitle", resourceCulture);
            }
        }

        public static string str_BroadcastGridEditViewTitle {
            get {
                return ResourceManager.GetString("str_BroadcastGridEditViewTitle", resourceCulture);
            }
        }

        public static string str_BroadcastGridsDDD {
            get {
                return ResourceManager.GetString("str_BroadcastGridsDDD", resourceCulture);
            }
        }

        public static string str_BroadcastGridsViewTitle {
            get {
                return ResourceManager.GetString("str_BroadcastGridsViewTitle", resourceCulture);
            }
        }

        public static string str_BroadcastPosition_Duration {
            get {
                return ResourceManager.GetString("str_BroadcastPosition_Duration", resourceCulture);
            }
        }

        public static string str_BroadcastPosition_EditBroadcastDDD {
            get {
                return ResourceManager.GetString("str_BroadcastPosition_EditBroadcastDDD", resourceCulture);
            }
        }

        public static string str_BroadcastPosition_TimeStart {
            get {
                return ResourceManager.GetString("str_BroadcastPosition_TimeStart", resourceCulture);
            }
        }

        public static string str_BroadcastPositionParamsName {
            get {
                return ResourceManager.GetString("str_BroadcastPositionParamsName", resourceCulture);
            }
        }

        public static string str_BroadcastReleaseParams {
            get {
                return ResourceManager.GetString("str_BroadcastReleaseParams", resourceCulture);
            }
        }

        public static string str_Broadcasts_release_paramsDD {
            get {
                return ResourceManager.GetString("str_Broadcasts_release_paramsDD", resourceCulture);
            }
        }

        /// <summary>
        /// str_BroadcastsDD and str_BroadcastsDDD are distinct keys with distinct entries. Neither
        /// getter shares text with the other or falls back to it.
        /// </summary>
        public static string str_BroadcastsDD {
            get {
                return ResourceManager.GetString("str_BroadcastsDD", resourceCulture);
            }
        }

        public static string str_BroadcastsDDD {
            get {
                return ResourceManager.GetString("str_BroadcastsDDD", resourceCulture);
            }
        }

        public static string str_BroadcastSelectorTitle {
            get {
                return ResourceManager.GetString("str_BroadcastSelectorTitle", resourceCulture);
            }
        }

        public static string str_BroadcastsReleaseEditorTitle {
            get {
                return ResourceManager.GetString("str_BroadcastsReleaseEditorTitle", resourceCulture);
            }
        }

        public static string str_BroadcastsViewTitle {
            get {
                return ResourceManager.GetString("str_BroadcastsViewTitle", resourceCulture);
            }
        }

        public static string str_BroadcastTemplateEditorTitle {
            get {
                return ResourceManager.GetString("str_BroadcastTemplateEditorTitle", resourceCulture);
            }
        }

        public static string str_Cancel {
            get {
                return ResourceManager.GetString("str_Cancel", resourceCulture);
            }
        }

        public static string str_CloneDay {
            get {
                return ResourceManager.GetString("str_CloneDay", resourceCulture);
            }
        }

        public static string str_Close {
            get {
                return ResourceManager.GetString("str_Close", resourceCulture);
            }
        }

        public static string str_CollisionListDD {
            get {
                return ResourceManager.GetString("str_CollisionListDD", resourceCulture);
            }
        }

        public static string str_Color {
            get {
                return ResourceManager.GetString("str_Color", resourceCulture);
            }
        }

        public static string str_ColorDD {
            get {
                return ResourceManager.GetString("str_ColorDD", resourceCulture);
            }
        }

        public static string str_Copy {
            get {
                return ResourceManager.GetString("str_Copy", resourceCulture);
            }
        }

        public static string str_Create {
            get {
                return ResourceManager.GetString("str_Create", resourceCulture);
            }
        }

        /// <summary>
        /// The getter returns the stored text unchanged and applies no formatting. Any placeholders
        /// in the entry are left for the caller to fill.
        /// </summary>
        public static string str_CreateCustomReleaseForBroadcast0 {
            get {
                return ResourceManager.GetString("str_CreateCustomReleaseForBroadcast0", resourceCulture);
            }
        }

        public static string str_CreateReleaseDDD {
            get {
                return ResourceManager.GetString("str_CreateReleaseDDD", resourceCulture);
            }
        }

        public static string str_Date {
            get {
                return ResourceManager.GetString("str_Date", resourceCulture);
            }
        }

        public static string str_DateDD {
            get {
                return ResourceManager.GetString("str_DateDD", resourceCulture);
            }
        }

        /// <summary>
        /// str_DayIsDuplicated and str_ErrSaveDayIsDuplicated are two separate entries, so changing
        /// the text of one leaves the other as it was.
        /// </summary>
        public static string str_DayIsDuplicated {
            get {
                return ResourceManager.GetString("str_DayIsDuplicated", resourceCulture);
            }
        }

        public static string str_DayParamsDD {
            get {
                return ResourceManager.GetString("str_DayParamsDD", resourceCulture);
            }
        }

        public static string str_DefaultDurationLabel {
            get {
                return ResourceManager.GetString("str_DefaultDurationLabel", resourceCulture);
            }
        }

        public static string str_Delete {
            get {
                return ResourceManager.GetString("str_Delete", resourceCulture);
            }
        }

        public static string str_DeleteDay {
            get {
                return ResourceManager.GetString("str_DeleteDay", resourceCulture);
            }
        }

        public static string str_DeleteRelease {
            get {
                return ResourceManager.GetString("str_DeleteRelease", resourceCulture);
            }
        }

        public static string str_Description {
            get {
                return ResourceManager.GetString("str_Description", resourceCulture);
            }
        }

        public static string str_DescriptionDD {
            get {
                return ResourceManager.GetString("str_DescriptionDD", resourceCulture);
            }
        }

        public static string str_DescriptionLabel {
            get {
                return ResourceManager.GetString("str_DescriptionLabel", resourceCulture);
            }
        }

        public static string str_Duration {
            get {
                return ResourceManager.GetString("str_Duration", resourceCulture);
            }
        }

        public static string str_DurationDD {
            get {
                return ResourceManager.GetString("str_DurationDD", resourceCulture);
            }
        }

        public static string str_DurationShort {
            get {
                return ResourceManager.GetString("str_DurationShort", resourceCulture);
            }
        }

        public static string str_Edit {
            get {
                return ResourceManager.GetString("str_Edit", resourceCulture);
            }
        }

        public static string str_EndDateDD {
            get {
                return ResourceManager.GetString("str_EndDateDD", resourceCulture);
            }
        }

        public static string str_Error {
            get {
                return ResourceManager.GetString("str_Error", resourceCulture);
            }
        }

        public static string str_ErrorDeleteBroadcastIsUsing {
            get {
                return ResourceManager.GetString("str_ErrorDeleteBroadcastIsUsing", resourceCulture);
            }
        }

        public static string str_ErrSaveDayIsDuplicated {
            get {
                return ResourceManager.GetString("str_ErrSaveDayIsDuplicated", resourceCulture);
            }
        }

        public static string str_GridHeaderBroadcastDescription {
            get {
                return ResourceManager.GetString("str_GridHeaderBroadcastDescription", resourceCulture);
            }
        }

        public static string str_GridHeaderBroadcastName {
            get {
                return ResourceManager.GetString("str_GridHeaderBroadcastName", resourceCulture);
            }
        }

        public static string str_GridHeaderBroadcastStartDate {
            get {
                return ResourceManager.GetString("str_GridHeaderBroadcastStartDate", resourceCulture);
            }
        }

        public static string str_HasPositionCollision {
            get {
                return ResourceManager.GetString("str_HasPositionCollision", resourceCulture);
            }
        }

        public static string str_Menu {
            get {
                return ResourceManager.GetString("str_Menu", resourceCulture);
            }
        }

        public static string str_NameDD {
            get {
                return ResourceManager.GetString("str_NameDD", resourceCulture);
            }
        }

        public static string str_NameLabel {
            get {
                return ResourceManager.GetString("str_NameLabel", resourceCulture);
            }
        }

        public static string str_Network {
            get {
                return ResourceManager.GetString("str_Network", resourceCulture);
            }
        }

        public static string str_OK {
            get {
                return ResourceManager.GetString("str_OK", resourceCulture);
            }
        }

        public static string str_OpenBroadcastEditorDDD {
            get {
                return ResourceManager.GetString("str_OpenBroadcastEditorDDD", resourceCulture);
            }
        }

        public static string str_Paste {
            get {
                return ResourceManager.GetString("str_Paste", resourceCulture);
            }
        }

        public static string str_PasteRelease {
            get {
                return ResourceManager.GetString("str_PasteRelease", resourceCulture);
            }
        }

        public static string str_Release {
            get {
                return ResourceManager.GetString("str_Release", resourceCulture);
            }
        }

        public static string str_ReleasesDDD {
            get {
                return ResourceManager.GetString("str_ReleasesDDD", resourceCulture);
            }
        }

        public static string str_Reset {
            get {
                return ResourceManager.GetString("str_Reset", resourceCulture);
            }
        }

        public static string str_Save {
            get {
                return ResourceManager.GetString("str_Save", resourceCulture);
            }
        }

        public static string str_SaveChanges {
            get {
                return ResourceManager.GetString("str_SaveChanges", resourceCulture);
            }
        }

        public static string str_Select {
            get {
                return ResourceManager.GetString("str_Select", resourceCulture);
            }
        }

        public static string str_SelectDateAndTimeTitle {
            get {
                return ResourceManager.GetString("str_SelectDateAndTimeTitle", resourceCulture);
            }
        }

        public static string str_ShowDeletedDD {
            get {
                return ResourceManager.GetString("str_ShowDeletedDD", resourceCulture);
            }
        }

        public static string str_Sign {
            get {
                return ResourceManager.GetString("str_Sign", resourceCulture);
            }
        }

        public static string str_Signed {
            get {
                return ResourceManager.GetString("str_Signed", resourceCulture);
            }
        }

        public static string str_SignedDayParams {
            get {
                return ResourceManager.GetString("str_SignedDayParams", resourceCulture);
            }
        }

        public static string str_SourceDD {
            get {
                return ResourceManager.GetString("str_SourceDD", resourceCulture);
            }
        }

        public static string str_StartDate {
            get {
                return ResourceManager.GetString("str_StartDate", resourceCulture);
            }
        }

        public static string str_StartDateDD {
            get {
                return ResourceManager.GetString("str_StartDateDD", resourceCulture);
            }
        }

        public static string str_StartDateLabel {
            get {
                return ResourceManager.GetString("str_StartDateLabel", resourceCulture);
            }
        }

        public static string str_StateDD {
            get {
                return ResourceManager.GetString("str_StateDD", resourceCulture);
            }
        }

        public static string str_Template {
            get {
                return ResourceManager.GetString("str_Template", resourceCulture);
            }
        }

        public static string str_TemplatesDD {
            get {
                return ResourceManager.GetString("str_TemplatesDD", resourceCulture);
            }
        }

        public static string str_ThemeDD {
            get {
                return ResourceManager.GetString("str_ThemeDD", resourceCulture);
            }
        }

        public static string str_Time {
            get {
                return ResourceManager.GetString("str_Time", resourceCulture);
            }
        }

        public static string str_TimeStart {
            get {
                return ResourceManager.GetString("str_TimeStart", resourceCulture);
            }
        }

        public static string str_TimeStartDD {
            get {
                return ResourceManager.GetString("str_TimeStartDD", resourceCulture);
            }
        }

        public static string str_TypeDD {
            get {
                return ResourceManager.GetString("str_TypeDD", resourceCulture);
            }
        }

        public static string str_UnsignDayQuestion {
            get {
                return ResourceManager.GetString("str_UnsignDayQuestion", resourceCulture);
            }
        }

        public static string str_Unsigned {
            get {
                return ResourceManager.GetString("str_Unsigned", resourceCulture);
            }
        }

        /// <summary>
        /// Last getter. A key added to the resources gets a typed name only when a property with
        /// the matching literal is added here; until then, ResourceManager.GetString can read it
        /// directly.
        /// </summary>
        public static string str_Warning {
            get {
                return ResourceManager.GetString("str_Warning", resourceCulture);
            }
        }
    }
}

namespace GarlaNia.UI.Properties {
    
    
    /// <summary>
    /// The class is internal and sealed, so only this assembly reaches it, and it does so through
    /// Default.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.7.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Created once, when the type is first used, and passed through
        /// ApplicationSettingsBase.Synchronized, which returns a synchronized wrapper for sharing
        /// among threads.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        /// <summary>
        /// Every caller gets the same instance. There is no setter, so it cannot be replaced.
        /// </summary>
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
    }
}

namespace GarlaNia.UI.Views.CustomControls {
    using System.Windows;

    /// <summary>
    /// Contract for a day view that hosts position and block child views. AddPositionView takes the
    /// IPositionView interface, while AddBlockView takes the concrete BlockView type, so only a
    /// BlockView or a subclass of it can be added as a block.
    /// </summary>
    public interface IDayView {
        void AddPositionView(IPositionView view);
        void AddBlockView(BlockView view);
        void ClearChildren();
        /// <summary>
        /// RemoveChild accepts any UIElement rather than the view types the two Add methods take.
        /// ClearChildren takes no argument.
        /// </summary>
        void RemoveChild(UIElement child);
    }
    
    /// <summary>
    /// Contract for a grid of day views, each added together with a header element. AddDayView
    /// takes an index for placement. RemoveChild takes both the day view and its header, so a
    /// caller removing a day must still hold the header it added with it.
    /// </summary>
    public interface IGridView {
        void Update();
        void ResetScale();
        void AddDayView(int index, UIElement day_view, UIElement header_view);
        void ClearChildren();
        void RemoveChild(UIElement day_view, UIElement header_view);
    }

    /// <summary>
    /// Contract for a single position view. SetParentSizeAndRedraw passes the new parent Size in
    /// the same call that triggers a redraw, while Redraw takes no size. OnSelect and OnSelectLost
    /// are paired calls for gaining and losing selection.
    /// </summary>
    public interface IPositionView {
        void Redraw();
        void SetParentSizeAndRedraw(Size new_size);
        void OnSelect();
        void OnSelectLost();
    }
}

namespace GarlaNia.UI.Views.CustomControls.Support {
    /// <summary>
    /// Five values with implicit numbers starting at zero: Collapsed is 0, Common 1,
    /// UniformResizeOnly 2, MoveOnly 3 and MoveUpDown 4. Inserting or reordering members shifts
    /// these numbers wherever a value is stored or compared as an integer. default(FrameType) is
    /// Collapsed.
    /// </summary>
    public enum FrameType {
        Collapsed,
        Common,
        UniformResizeOnly,
        MoveOnly,
        MoveUpDown,
    }
}
