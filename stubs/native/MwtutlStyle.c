/* Stand-in for the look functions of the host's utility library Mwtutl.dll (its file functions
 * are in Mwtutl.c): the style and colours the host's windows are drawn in, which the ToolBox (014)
 * asks for. Built by native.targets into libMwtutlStyle.so; a part that calls only these maps
 * "Mwtutl.dll" to it with a <dllmap> in its <assembly>.dll.config.
 *
 * The host's default look: base style 2 (Office 2007; 0 is Explorer bar, 1 Outlook bar) in blue.
 * Colours are Windows COLORREF values, 0x00BBGGRR. */

int GetBaseStyle(void) { return 2; }

int GetStyleColor1(void) { return 0x00F2D8BF; }          /* RGB(191, 216, 242) */

int GetStyleColor2(void) { return 0x00FFF4E8; }          /* RGB(232, 244, 255) */

int GetHighlightStyleColor1(void) { return 0x008CD5FF; } /* RGB(255, 213, 140) */

int GetHighlightStyleColor2(void) { return 0x00D1F0FF; } /* RGB(255, 240, 209) */

int GetNormalTextColor(void) { return 0x008B4215; }      /* RGB(21, 66, 139) */

int GetHighlightTextColor(void) { return 0x00000000; }   /* black */
