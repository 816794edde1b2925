using UnityEngine;

// What a flying coin pays its value into when it arrives.
public interface ICoinCollector
{
    void GiveCoin(int value, GameObject coin);
}
