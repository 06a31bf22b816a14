/// <summary>
/// Класс в котором хранится массив чисел, который безопасно пишется и читается.
/// В массиве постоянно меняются значения, по одному в промежутке(по dalay), запись идет во все значения подряд, 
/// и как достигается конец массива, запись идет заново с начатала
/// Хранится сумма всех значений массива и количество элементов в нем
/// </summary>
public class MemoryArrayFloat: IMemoryArray<float, float>
{
    private float[] _elements;
    private float _summ;
    private int _pointerOnCurrentOldestElement; //указатель на самый старый элемент. после записи перемещается на едиицу впреед
    private int _arrayLenght;

    /// <summary>
    /// Создает новый массив с количеством элементов 
    /// </summary>
    /// <param name="arraySize">количество элементов в массиве(заполняется нулями)</param>
    public MemoryArrayFloat(int arraySize = 1)
    {
        _elements = new float[arraySize];
        for (int i = 0; i < _elements.Length; i++)
        {
            _elements[i] = 0;
        }

        // Starts at the last slot, so the first AddNew overwrites index size-1, then wraps to 0.
        _pointerOnCurrentOldestElement = arraySize - 1;
        _summ = 0;
        _arrayLenght = arraySize;
    }

    //добавляет новый элемент в массив и одновременно удаляет самый старый
    public void AddNew(float newValue)
    {
        // Keeps _summ equal to the array total by removing the overwritten value before adding the
        // new one.
        _summ -= _elements[_pointerOnCurrentOldestElement];
        // Post-increment: write at the oldest slot, then advance; the slot after the write holds
        // the next oldest.
        _elements[_pointerOnCurrentOldestElement++] = newValue;
        _summ += newValue;
        // Wraps the pointer, so size 3 writes go 2, 0, 1, 2, ...
        if (_pointerOnCurrentOldestElement == _arrayLenght)
        {
            _pointerOnCurrentOldestElement = 0;
        }
    }

    public float GetSumm()
    {
        return _summ;
    }

    public float GetOldestElement()
    {
        return _elements[_pointerOnCurrentOldestElement];
    }

    public float GetYoungestElement()
    {
        // The newest value sits just before the pointer, wrapping to the last index when the
        // pointer is 0.
        var youngestElementIndex = _pointerOnCurrentOldestElement == 0 ? _arrayLenght - 1 : _pointerOnCurrentOldestElement - 1;
        return _elements[youngestElementIndex];
    }
    
}
