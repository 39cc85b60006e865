extern alias TVNUI;

// The components follow the same accessibility settings (high contrast, enlargement) as
// Tizen.TV.NUI's controls: one manager, Tizen.TV.NUI's, serves both.
global using AccessibilityManager = TVNUI::Tizen.TV.NUI.AccessibilityManager;
