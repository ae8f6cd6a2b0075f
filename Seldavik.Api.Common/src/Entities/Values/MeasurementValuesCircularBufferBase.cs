using System;
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Entities.Values
{
    /// <summary>
    /// Circular buffer with always latest data, data can be added and removed from the buffer simultaneously
    /// </summary>
    internal class MeasurementValuesCircularBufferBase<T>
    {
        #region Member variables

        /// <summary>
        /// Defines the whole buffer size. This value is set in constructor.
        /// </summary>
        private int _bufferSize;

        /// <summary>
        /// 1 value per sample and resized on demand.
        /// </summary>
        private T[] _measurementValues;

        /// <summary>
        /// timestamps, same indizes as for the values
        /// </summary>
        private double[] _timeStampValues;

        /// <summary>
        /// timestamp from start of measurement (absolute time)
        /// </summary>
        private double _startTime;

        /// <summary>
        /// signal state of corresponding measurementValue
        /// </summary>
        private MeasurementValueState[] _stateValues;

        /// <summary>
        /// The current read pointer
        /// </summary>
        private int _readPointer;

        /// <summary>
        /// The current write pointer
        /// </summary>
        private int _writePointer;

        /// <summary>
        /// Indicates if a buffer overflow occured.
        /// </summary>
        private bool _bufferOverflowOccurred;


        /// <summary>
        /// Indicates if a value has been added to the buffer (between reset() calls).
        /// </summary>
        private bool _valueHasBeenAdded;

        /// <summary>
        /// Last write pointer, to check if new values are added (or if a reset occured)
        /// </summary>
        private int _lastWritePointerPosition = 0;

        /// <summary>
        /// Locking object
        /// </summary>
        private object _locker = new object();

        #endregion

        /// <summary>
        /// Constructor, creates a circular buffer 
        /// </summary>
        /// <param name="bufferSize">
        /// Defines the whole buffer size.
        /// </param>
        internal MeasurementValuesCircularBufferBase(int bufferSize)
        {
            // The capacity is fixed at construction; a size of zero would create empty arrays, and
            // later adds would reach the overflow path with nothing to copy.
            _bufferSize = bufferSize;
            _measurementValues = new T[_bufferSize];
            _timeStampValues = new double[_bufferSize];
            _stateValues = new MeasurementValueState[_bufferSize];

            _bufferOverflowOccurred = false;
            _valueHasBeenAdded = false;
            _readPointer = 0;
            _writePointer = 0;
            _startTime = 0;
        }


        #region Properties

        /// <summary>
        /// Indicates the current number of values in circular buffer to read from. 
        /// </summary>
        internal int NumberOfValuesInCircularBuffer
        {
            get
            {
                lock (_locker)
                {
                    // With equal pointers, this flag tells an empty buffer from a full one.
                    if (_valueHasBeenAdded)
                    {
                        if (_writePointer > _readPointer)
                        {
                            return (_writePointer - _readPointer);
                        }
                        if (_writePointer < _readPointer)
                        {
                            // Wrapped case; for example size 10, read 7, write 3 gives 3 + 3 = 6
                            // values.
                            return (_bufferSize - _readPointer) + _writePointer;
                        }
                        // writePointer == readPointer,
                        // therefore the buffer has been overwritten since last add
                        return _bufferSize;
                    }
                    return 0;
                }
            }
        }

        /// <summary>
        /// Indicates if an buffer overflow occured.
        /// </summary>
        internal bool BufferOverflowOccurred
        {
            get { return _bufferOverflowOccurred; }
            private set { _bufferOverflowOccurred = value; }
        }

        /// <summary>
        /// Reference points from absolute/acquisition time to relative/measurement time
        /// </summary>
        internal double StartTime
        {
            get { return _startTime; }
        }

        /// <summary>
        /// Number of new values that have been added since last add.
        /// </summary>
        internal long NumberOfNewValuesSinceLastAdd { get; private set; }

        /// <summary>
        /// Flags if a value has been added since the last check (interlocked private variable)
        /// </summary>
        internal bool IsValueAdded
        {
            get
            {
                lock (_locker)
                {
                    // Each call uses up the change, so only one of several callers sees true for
                    // the same write; a wrap back to the same position reads as no change.
                    if (_lastWritePointerPosition != _writePointer)
                    {
                        _lastWritePointerPosition = _writePointer;
                        return true;
                    }
                    return false;
                }
            }
        }

        #endregion // Properties

        #region public methods

        internal void SetStartTime(double startTime)
        {
            lock (_locker)
            {
                _startTime = startTime;
                // Makes timestamps that are already buffered relative to the new start time. They
                // are shifted by the full new value, not by the difference from the old one.
                for (var indexCounter = 0; indexCounter < NumberOfValuesInCircularBuffer; indexCounter++)
                {
                    if (_readPointer + indexCounter >= _bufferSize)
                    {
                        // Wraps the index past the end of the array.
                        _timeStampValues[(_readPointer + indexCounter) - _bufferSize] -= _startTime;
                    }
                    else
                    {
                        _timeStampValues[_readPointer + indexCounter] -= _startTime;
                    }
                }
            }
        }

        /// <summary>
        /// Adds values to internal circular buffer, measurementValues, timeStampValues and stateValues need to provide at least numberOfValuesToAdd values each
        /// </summary>
        /// <param name="measurementValues">measurement values to write to buffer</param>
        /// <param name="timeStampValues">corresponding timestamps</param>
        /// <param name="statusValues">corresponding signal states</param>
        /// <param name="numberOfValuesToAdd">indicates the number of values to add from each array parameter</param>
        internal void AddValues(T[] measurementValues, double[] timeStampValues, MeasurementValueState[] statusValues, int numberOfValuesToAdd)
        {
            lock (_locker)
            {
                // An empty add returns before any argument check, so null arrays pass when the
                // count is zero.
                if (numberOfValuesToAdd == 0)
                {
                    return;
                }

                if (numberOfValuesToAdd < 0)
                {
                    throw new ArgumentException("numberOfValuesToAdd");
                }
                if (measurementValues == null)
                {
                    throw new ArgumentNullException("measurementValues");
                }
                if (timeStampValues == null)
                {
                    throw new ArgumentNullException("timeStampValues");
                }
                if (statusValues == null)
                {
                    throw new ArgumentNullException("statusValues");
                }
                if (measurementValues.Length < numberOfValuesToAdd)
                {
                    throw new ArgumentException("number of measurementValues < numberOfValuesToAdd");
                }
                if (timeStampValues.Length < numberOfValuesToAdd)
                {
                    throw new ArgumentException("number of timeStampValues < numberOfValuesToAdd");
                }
                if (statusValues.Length < numberOfValuesToAdd)
                {
                    throw new ArgumentException("number of statusValues < numberOfValuesToAdd");
                }

                // --------------------------------------------------------------------------------
                // Check for overflow conditions
                // --------------------------------------------------------------------------------

                // is the buffer too small for all new values?
                if (numberOfValuesToAdd >= _bufferSize)
                {
                    // indicate overflow condition only if old data was overwritten,
                    // if empty it was logical, not critical
                    _bufferOverflowOccurred = (numberOfValuesToAdd > _bufferSize) || _valueHasBeenAdded;


                    // point to beginning
                    _readPointer = 0;
                    // A batch as large as the whole buffer replaces everything, so the contents
                    // restart at index 0 and the buffer ends up full with read == write.
                    _writePointer = 0;

                    // Keeps only the newest values; for example 15 values into a size-10 buffer
                    // start copying at source index 5.
                    var sourceOffset = numberOfValuesToAdd - _bufferSize;

                    // indicate too small buffer size
                    numberOfValuesToAdd = _bufferSize;

                    // fetch only last data
                    Array.Copy(measurementValues, sourceOffset,
                                _measurementValues, 0, _bufferSize);
                    Array.Copy(timeStampValues, sourceOffset,
                                _timeStampValues, 0, _bufferSize);
                    // timestamps: relative to start time
                    for (var indexCounter = 0; indexCounter < numberOfValuesToAdd; indexCounter++)
                    {
                        // Timestamps are stored relative to _startTime, here and in every other
                        // copy path.
                        _timeStampValues[indexCounter] -= _startTime;
                    }
                    Array.Copy(statusValues, sourceOffset,
                                _stateValues, 0, _bufferSize);

                    this.NumberOfNewValuesSinceLastAdd = numberOfValuesToAdd;
                    _valueHasBeenAdded = true;

                    return;
                }

                // ok, the buffer is large enough. Is there enough free space for
                // the new values?
                if (numberOfValuesToAdd > (_bufferSize - NumberOfValuesInCircularBuffer))
                {
                    // Not enough free space: the oldest values are dropped by moving the read
                    // pointer forward past them.
                    _bufferOverflowOccurred = true;

                    // move read pointer to the oldest still valid value, 
                    // overwriting old values

                    var oldValues = numberOfValuesToAdd - (_bufferSize - NumberOfValuesInCircularBuffer);
                    // Example: size 10, 8 stored, 5 new gives 5 - 2 = 3 values dropped.
                    _readPointer += oldValues;
                    if (_readPointer >= _bufferSize)
                    {
                        _readPointer -= _bufferSize;
                    }
                }
                // The circular buffer is large enough for all new values 
                // and there's enough space.
                // Now copy the new values to the corresponding positions 
                // in the circular buffer

                if ((_writePointer + numberOfValuesToAdd <= _readPointer) ||
                    ((_writePointer + numberOfValuesToAdd <= _bufferSize) &&
                        (_writePointer >= _readPointer)))
                {
                    // No boundary between beginning and end of the circular 
                    // buffer has to be considered

                    Array.Copy(measurementValues, 0, _measurementValues,
                                _writePointer, numberOfValuesToAdd);
                    Array.Copy(timeStampValues, 0, _timeStampValues,
                                _writePointer, numberOfValuesToAdd);

                    for (var indexCounter = 0; indexCounter < numberOfValuesToAdd; indexCounter++)
                    {
                        _timeStampValues[_writePointer + indexCounter] -= _startTime;
                    }

                    Array.Copy(statusValues, 0, _stateValues,
                                _writePointer, numberOfValuesToAdd);

                    // Writing up to the exact end wraps the write pointer to 0.
                    _writePointer += numberOfValuesToAdd;
                    if (_writePointer >= _bufferSize)
                    {
                        _writePointer = 0;
                    }
                }
                else
                {
                    // The boundary between beginning and end of the circular 
                    // buffer has to be considered => copy in two steps


                    var numberOfValuesToEndOfBuffer = _bufferSize - _writePointer;
                    // First part fills the slots from the write pointer to the end of the array.
                    Array.Copy(measurementValues, 0,
                                _measurementValues, _writePointer, numberOfValuesToEndOfBuffer);
                    Array.Copy(timeStampValues, 0,
                                _timeStampValues, _writePointer, numberOfValuesToEndOfBuffer);
                    for (var indexCounter = 0; indexCounter < numberOfValuesToEndOfBuffer; indexCounter++)
                    {
                        _timeStampValues[_writePointer + indexCounter] -= _startTime;
                    }
                    Array.Copy(statusValues, 0,
                                _stateValues, _writePointer, numberOfValuesToEndOfBuffer);
                    _writePointer = 0;

                    // The rest goes to the start of the array, and the write pointer ends just
                    // after it.
                    int numberOfValuesFromBeginOfBuffer = numberOfValuesToAdd - numberOfValuesToEndOfBuffer;
                    Array.Copy(measurementValues, numberOfValuesToEndOfBuffer,
                                _measurementValues, 0, numberOfValuesFromBeginOfBuffer);
                    Array.Copy(timeStampValues, numberOfValuesToEndOfBuffer,
                                _timeStampValues, 0, numberOfValuesFromBeginOfBuffer);
                    for (var indexCounter = 0; indexCounter < numberOfValuesFromBeginOfBuffer; indexCounter++)
                    {
                        _timeStampValues[indexCounter] -= _startTime;
                    }
                    Array.Copy(statusValues, numberOfValuesToEndOfBuffer,
                                _stateValues, 0, numberOfValuesFromBeginOfBuffer);
                    _writePointer = numberOfValuesFromBeginOfBuffer;
                }


                // Reports the number of values actually stored, which the full-buffer path caps at
                // the buffer size.
                this.NumberOfNewValuesSinceLastAdd = numberOfValuesToAdd;
                _valueHasBeenAdded = true;
            }
        }

        /// <summary>
        /// Fetches the most recent numberOfValuesToFetch values from circular buffer to buffer measurementValues, which is allocated by caller
        /// </summary>
        /// <param name="numberOfValuesToGet">number of values to get in outputBuffer</param>
        /// <param name="measurementValues">used output buffer to fetch the values to.</param>
        internal void GetValues(int numberOfValuesToGet, MeasurementValuesBase<T> measurementValues)
        {
            lock (_locker)
            {
                if (numberOfValuesToGet < 0)
                {
                    throw new ArgumentException("numberOfValuesToGet");
                }

                if (measurementValues == null)
                {
                    throw new ArgumentNullException("measurementValues");
                }

                // Reading consumes data: the read pointer moves forward and the overflow flag is
                // cleared.
                GetValuesFromBuffer(numberOfValuesToGet, measurementValues);
            }
        }

        /// <summary>
        /// Fetches the most recent <code>numberOfValuesToGet</code> values from circular buffer without moving the read pointer,
        /// measurementValues and timeStampValues need to hold numberOfValuesToGet values.
        /// </summary>
        /// <param name="numberOfValuesToPeek">indicate number of values to get</param>
        /// <param name="measurementValues">buffer which is allocated from caller for filling with values.</param>
        internal void PeekValues(int numberOfValuesToPeek, MeasurementValuesBase<T> measurementValues)
        {
            lock (_locker)
            {
                if (numberOfValuesToPeek < 0)
                {
                    throw new ArgumentException("numberOfValuesToPeek");
                }
                if (measurementValues == null)
                {
                    throw new ArgumentNullException("measurementValues");
                }

                // --------------------------------------------------------------------------------
                // Peek values from circular buffer
                // --------------------------------------------------------------------------------
                bool readBeforePeekOverflowOccurred = _bufferOverflowOccurred;
                // Saves the reader state so that peeking can reuse the reading code without
                // consuming anything.
                bool readBeforePeekValueAdded = _valueHasBeenAdded;
                int readBeforePeekReadPointer = _readPointer;

                // copy values to output buffer
                GetValuesFromBuffer(numberOfValuesToPeek, measurementValues);

                // restore state in order to leave buffer unmodified
                _readPointer = readBeforePeekReadPointer;
                // The output buffer is still filled, and its UpdatedValueCount still adds to its
                // TotalValueCount.
                _valueHasBeenAdded = readBeforePeekValueAdded;
                _bufferOverflowOccurred = readBeforePeekOverflowOccurred;
            }
        }

        /// <summary>
        /// Sets ReadPointer and WritePointer to zero, _valueHasBeenAdded to false 
        /// </summary>
        internal void Reset()
        {
            lock (_locker)
            {
                // Only the pointers and flags are reset; stale array contents stay until they are
                // overwritten.
                _readPointer = 0;
                _writePointer = 0;

                _valueHasBeenAdded = false;
                _bufferOverflowOccurred = false;
                // Also resets the reference time, so later adds store absolute timestamps until
                // SetStartTime is called again.
                _startTime = 0;
            }
        }

        /// <summary>
        /// Increments the ReadPointer with <code>increment</code>, Sets _valueHasBeenAdded to false if readPointer points to WritePointer,
        /// </summary>
        /// <param name="increment">Indicates by how much the read pointer should be incremented, has to be within the current added measurement Values</param>
        internal void IncrementReadPointer(int increment)
        {
            lock (_locker)
            {
                // has there been enough data added since last reset?
                if ((increment > _bufferSize ||
                    (increment == _bufferSize) && !_valueHasBeenAdded) ||
                    (increment < 0 || increment > NumberOfValuesInCircularBuffer))
                {
                    // The increment may not exceed the number of stored values; a full buffer
                    // allows exactly _bufferSize.
                    throw new ArgumentException("increment");
                }

                // --------------------------------------------------------------------------------
                // peek-Operation finished - increment read pointer
                // --------------------------------------------------------------------------------
                if (_readPointer + increment >= _bufferSize)
                {
                    _readPointer = (_readPointer + increment) - _bufferSize;
                }
                else
                {
                    _readPointer += increment;
                }

                // no data left in buffer? 
                if (_readPointer == _writePointer)
                {
                    // Equal pointers after consuming mean the buffer is empty, so the flag is
                    // cleared to avoid reading it as full.
                    _valueHasBeenAdded = false;
                }
                // Any advance counts as acknowledging a reported overflow.
                _bufferOverflowOccurred = false;
            }
        }

        #endregion public methods

        #region private methods

        /// <summary>
        /// Copies the values from readpointer onwards without including WritePointer
        /// </summary>
        /// <param name="numberOfValuesToGet">indicates the number of values from readPointer onwards</param>
        /// <param name="measurementValues">measurement buffer to provide</param>
        private void GetValuesFromBuffer(int numberOfValuesToGet, MeasurementValuesBase<T> measurementValues)
        {
            // --------------------------------------------------------------------------------
            // read values from the circular buffer
            // --------------------------------------------------------------------------------

            // if there are no values to read return
            if (numberOfValuesToGet == 0 ||
                (_readPointer == _writePointer && !_valueHasBeenAdded))
            {
                // An empty read still passes on a pending overflow flag before clearing it.
                measurementValues.UpdatedValueCount = 0;
                measurementValues.BufferOverrunOccurred = this._bufferOverflowOccurred;

                // overflow has been recognized in this read access
                _bufferOverflowOccurred = false;
                return;
            }

            // cut off read length to actual amount of data in buffer 
            if (numberOfValuesToGet > this.NumberOfValuesInCircularBuffer)
            {
                // Never reads more values than are stored; a larger request returns only what is
                // there.
                numberOfValuesToGet = this.NumberOfValuesInCircularBuffer;
            }

            if(measurementValues.BufferSize < numberOfValuesToGet)
            {
                // Grows the caller's buffer so it can hold the values; it is never shrunk here.
                measurementValues.BufferSize = numberOfValuesToGet;
            }

            // does the contiguous memory area contain all values to be 
            // fetched or do we have to cope with the boundary between 
            // beginning and end of the circular buffer?
            if ((_readPointer < _writePointer) || (_readPointer == _writePointer && _valueHasBeenAdded && _readPointer + numberOfValuesToGet <= _bufferSize) ||
                (_readPointer > _writePointer && _readPointer + numberOfValuesToGet <= _bufferSize))
            {
                //y(n) = y(n-1) + skip: ReadPointer = ReadPointer + numberOfValuesToGet
                CopySuccessiveMeasurementValues(numberOfValuesToGet, _readPointer, measurementValues);

                // The read pointer moves past the values just copied and wraps to 0 at the end of
                // the array.
                _readPointer += numberOfValuesToGet;
                if (_readPointer >= _bufferSize)
                {
                    _readPointer = 0;
                }
            }
            else
            {
                // get the values in two steps

                // copy remaining part from readPointer to end of buffer:
                
                //numberOfValuesToGet = valuesUntilT0End + valuesFromT0Start = measureValues.Length :skip
                int valuesUntilBufferEnd = _bufferSize - _readPointer;
                //y(n) = y(n-1) + skip: measurementValues ends in the end, timeStamps array ends in the end
                CopySuccessiveMeasurementValues(valuesUntilBufferEnd,
                                                _readPointer,
                                                measurementValues);

                // and the values at the beginning of the buffer:
                _readPointer = 0;
                // Example: size 10, read 8, 5 values gives 2 from the end and 3 from the start.
                int valuesFromBufferStart = numberOfValuesToGet - valuesUntilBufferEnd;
                //y(n) = y(n-1) + skip: starting from readPointer = 0 in local buffer: measurementValues ends in the end, timeStamps array ends in the end
                CopySuccessiveMeasurementValues(valuesFromBufferStart,
                                                _readPointer, measurementValues,
                                                valuesUntilBufferEnd, false);

                _readPointer = valuesFromBufferStart;
            }
            // Also adds the count to the target's TotalValueCount.
            measurementValues.UpdatedValueCount = numberOfValuesToGet;
            measurementValues.BufferOverrunOccurred = this._bufferOverflowOccurred;

            // overflow has been recognized in this read access
            _bufferOverflowOccurred = false;


            // When every value has been read, the buffer is marked empty so equal pointers do not
            // look full.
            if (_readPointer == _writePointer)
            {
                _valueHasBeenAdded = false;
            }
        }

        /// <summary>
        /// When only the first timestamp or state is wanted, the second part of a wrapped copy
        /// skips those arrays so index 0 keeps the oldest entry.
        /// </summary>
        private void CopySuccessiveMeasurementValues(int numberOfValuesToCopy, int sourceStartPosition, MeasurementValuesBase<T> target, int targetStartPosition = 0, bool isFirstPartToCopy = true)
        {
            // The lock is reentrant, so taking it again from GetValues or PeekValues does not
            // deadlock.
            lock (_locker)
            {
                Array.Copy(_measurementValues, sourceStartPosition, target.Values,
                    targetStartPosition, numberOfValuesToCopy);

                if (target.IsFirstTimeStampOnlyRequested && isFirstPartToCopy)
                {
                    target.Timestamps[0] = _timeStampValues[sourceStartPosition];
                }
                else if (!target.IsFirstTimeStampOnlyRequested)
                {
                    Array.Copy(_timeStampValues, sourceStartPosition, target.Timestamps,
                        targetStartPosition, numberOfValuesToCopy);
                }

                if (target.IsFirstStatusOnlyRequested && isFirstPartToCopy)
                {
                    target.States[0] = _stateValues[sourceStartPosition];
                }
                else if (!target.IsFirstStatusOnlyRequested)
                {
                    Array.Copy(_stateValues, sourceStartPosition, target.States,
                    targetStartPosition, numberOfValuesToCopy);
                }
            }
        }


        #endregion // private methods
    }
}
