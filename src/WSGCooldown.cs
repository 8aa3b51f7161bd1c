using UnityEngine;

/// <summary>
/// Count-down timer: ready once the time left reaches zero; SetCDToMax starts it again from the
/// max. UpdateCD is called once a frame.
/// </summary>
public class WSGCooldown
{
    private string _name;
    private float _currentCD;
    private float _maxCD;

    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }

    public WSGCooldown(float currentCD, float maxCD) : this(string.Empty, currentCD, maxCD)
    {
    }

    public WSGCooldown(string name, float currentCD, float maxCD)
    {
        ReInit(name, currentCD, maxCD);
    }

    public void ReInit(string name, float currentCD, float maxCD)
    {
        _name = name;
        _currentCD = currentCD;
        _maxCD = maxCD;
    }

    public bool IsReady()
    {
        return _currentCD <= 0f;
    }

    public void UpdateCD()
    {
        if (_currentCD > 0f)
            _currentCD -= Time.deltaTime;
    }

    public void SetCDToMax()
    {
        _currentCD = _maxCD;
    }
}
