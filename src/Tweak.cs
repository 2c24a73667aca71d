/*
 * Represents one toggleable setting through three delegates: detect reports whether it is
 * currently active, while apply and revert change it. IsEnabled changes only inside Refresh, which
 * runs detect, so a caller must call Refresh after Apply or Revert for bound views to show the new
 * state. Every real change raises notifications for both IsEnabled and StatusText.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace CyreMex.Models;

public sealed class Tweak : INotifyPropertyChanged
{
    private readonly Func<bool> _detect;
    private readonly Action _apply;
    private readonly Action _revert;
    private bool _isEnabled;

    public Tweak(string id, string category, string title, string description,
        Func<bool> detect, Action apply, Action revert,
        bool requiresAdmin = false, bool recommended = false, string? note = null)
    {
        Id = id;
        Category = category;
        Title = title;
        Description = description;
        _detect = detect;
        _apply = apply;
        _revert = revert;
        RequiresAdmin = requiresAdmin;
        Recommended = recommended;
        Note = note;
    }

    public string Id { get; }
    public string Category { get; }
    public string Title { get; }
    public string Description { get; }
    public bool RequiresAdmin { get; }
    public bool Recommended { get; }
    public string? Note { get; }
    /// <summary>
    /// Null, empty or whitespace-only notes give Collapsed.
    /// </summary>
    public Visibility NoteVisibility => string.IsNullOrWhiteSpace(Note) ? Visibility.Collapsed : Visibility.Visible;

    public bool IsEnabled
    {
        get => _isEnabled;
        private set
        {
            // Skips notifications when the state has not changed.
            if (_isEnabled == value) return;
            _isEnabled = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsEnabled)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(StatusText)));
        }
    }

    public string StatusText => IsEnabled ? "Active" : "Off";

    public void Refresh()
    {
        // A detect delegate that throws counts as off instead of propagating.
        try { IsEnabled = _detect(); } catch { IsEnabled = false; }
    }

    /// <summary>
    /// Exceptions from the delegate reach the caller, and IsEnabled stays unchanged.
    /// </summary>
    public void Apply() => _apply();
    public void Revert() => _revert();

    public event PropertyChangedEventHandler? PropertyChanged;
}
